/*
 * Builds an organisational chart when the chart control loads. Each employee is fetched by card,
 * and those whose cbManager is -1 become top-level items. The rest are retried in a cycle until
 * each one is placed under the node of its manager's card. findAndAddToParent searches the tree by
 * header text to find that node. If there is no top-level employee, or placement runs past an
 * attempt cap, a message is shown and the chart stays partly built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using PixelLab.Wpf;
namespace AccountingProject.Reports
{
    /// <summary>
    /// Interaction logic for WinOrgChart.xaml
    /// </summary>
    public partial class WinOrgChart : Window
    {
        public WinOrgChart()
        {
            InitializeComponent();
        }
        private void orgChart1_Loaded(object sender, RoutedEventArgs e)
        {
            // Keyed by card string, and each node header is this card. A repeated card overwrites
            // the earlier entry.
            Dictionary<String, Employee> employees = new Dictionary<string, Employee>();
            List<String> cards = globalvars.getEmployees();
            for (int i = 0; i < cards.Count;i++)
            {
                int id = globalvars.convertCardToId(cards[i]);
                employees[cards[i]] = globalvars.getEmployeebyId(id);
            }
            for (int j = 0; j < employees.Count; j++)
            {
                KeyValuePair<String, Employee> e1 = employees.ElementAt(j);
                if (e1.Value.cbManager == -1)
                {
                    OrgTreeItem o = new OrgTreeItem();
                    o.Header = employees.ElementAt(j).Key;
                    orgChart1.Items.Add(o);
                    employees.Remove(employees.ElementAt(j).Key);
                    // Removing the entry shifts the later entries down, so stepping back keeps the
                    // next one from being skipped.
                    j--;
                }
            }
            if (orgChart1.Items.Count == 0)
            {
                Message.ShowInfo("Cannot show organisationtal chart, at least one employee must be without manager");
                return;
            }
            int infinteLoopCounter = 0;
            while (employees.Count>0)
            {
                // Cycles through the employees still waiting. For example, with 3 left and a
                // counter of 7, k is 1. An employee whose manager is not in the tree yet is
                // retried on a later pass.
                int k = infinteLoopCounter % employees.Count;
                foreach (OrgTreeItem pr in orgChart1.Items)
                {
                    // The manager id is converted back to a card because headers hold cards, not
                    // ids.
                    if(findAndAddToParent(pr, globalvars.convertIdToCard(employees.ElementAt(k).Value.cbManager),employees.ElementAt(k).Key))
                    {
                        employees.Remove(employees.ElementAt(k).Key);
                        break;
                    }
                }
                infinteLoopCounter++;
                // Caps attempts at the square of the card count, so 10 cards allow 100 attempts.
                // This ends the loop for employees whose managers are missing or form a cycle.
                if (employees.Count > 0 && infinteLoopCounter > cards.Count * cards.Count)
                {
                    Message.ShowInfo("Error while trying to display organisational chart\nPossible causes are employee whose managers are not linked to the top\nOr circlular link between employees and managers\nCheck:" + employees.ElementAt(0).Key);
                    return;
                }
            }
        }
        /// <summary>
        /// Depth-first search that adds child under the first node whose header equals parent, then
        /// returns true. It returns false if no node matches.
        /// </summary>
        private Boolean findAndAddToParent(OrgTreeItem pr,String parent,String child)
        {
            if((String)pr.Header==parent)
            {
                OrgTreeItem ot = new OrgTreeItem();
                ot.Header = child;
                pr.Items.Add(ot);
                return true;
            }
            else
            {
                for(int i=0;i<pr.Items.Count;i++)
                {
                    if (findAndAddToParent((OrgTreeItem)pr.Items[i], parent, child))
                        return true;
                }
            }
            return false;
        }

    }
}
