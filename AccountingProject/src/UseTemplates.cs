/*
 * Turns a list of data objects into a filled document from a template, then views, edits, prints,
 * uploads or emails it. printToTemplate chooses a Word path (printToTemplateWordX) or an Open
 * Office path (printToTemplateOO) from the DocumentEmail setting. Both paths map each public
 * property name to the object that supplies it and read its text through getStringValuefromObject,
 * which formats dates, currency and pay-slip line lists. Output is written to the temp folder
 * under names beginning "nominal", which DeleteTemporaryFiles later removes, and mail goes through
 * SMTP or Outlook depending on DocumentUseSMTP.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using AccountingProject.Integrations.Google;
using Google.GData.Documents;
using Microsoft.CSharp.RuntimeBinder;
using Binder = Microsoft.CSharp.RuntimeBinder.Binder;
using MailItem = Microsoft.Office.Interop.Outlook.MailItem;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace AccountingProject
{
    class UseTemplates
    {
        /// <summary>
        /// Removes the .docx, .odt and .pdf files that the print methods leave in the temp folder.
        /// Any failure, such as a file still open in another program, ends the whole loop, so files
        /// after the failing one stay until the next call.
        /// </summary>
        public static void DeleteTemporaryFiles()
        {
            
            try
            {
                var tempPath = Path.GetTempPath();

                // The "nominal*" pattern matches the names built in both print paths,
                // "nominal.<day>.<month>.<year>.<ticks>" plus the extension.
                var files = Directory.GetFiles(tempPath, "nominal*.docx");
                foreach (var file in files)
                {
                    File.Delete(file);
                }
                files = Directory.GetFiles(tempPath, "nominal*.odt");
                foreach (var file in files)
                {
                    File.Delete(file);
                }
                files = Directory.GetFiles(tempPath, "nominal*.pdf");
                foreach (var file in files)
                {
                    File.Delete(file);
                }

            }
            catch (Exception exc)
            {
                Message.Show("Error while trying to delete temporary Nominal files",exc.Message);    
            }
        }
      
        public static void printToTemplate(List<object> objects, string slipTemplate, ViewingType viewType, string emailAddress = "", string emailSubject = "", string emailContent = "")
        {
            // Only the exact value "MS" selects Word; every other value, including an empty
            // setting, takes the Open Office path.
            if (Main.Default.DocumentEmail == "MS")
            {
                printToTemplateWordX(objects, slipTemplate, viewType, emailAddress, emailSubject, emailContent);
            }
            else
            {
                // Edit view opens the generated .docx in Word, so the Open Office path has no
                // equivalent and refuses it.
                if (viewType == ViewingType.edit)
                {
                    Message.ShowInfo("Microsoft Word preview is not available when Open-Office is selected");
                    return;
                }
                printToTemplateOO(objects, slipTemplate, viewType, emailAddress, emailSubject, emailContent);
            }
        }
        /// <summary>
        /// Open-Office PRINT
        /// </summary>
        /// <param name="objects"></param>
        /// <param name="slipTemplate"></param>
        /// <param name="viewType"></param>
        /// <param name="emailAddress"></param>
        /// <param name="emailSubject"></param>
        /// <param name="emailContent"></param>
        public static void printToTemplateOO(List<object> objects, string slipTemplate, ViewingType viewType, string emailAddress = "", string emailSubject = "", string emailContent = "")
        {
            // The wait cursor is set here, so every return below and the catch block must clear it
            // again.
            Mouse.OverrideCursor = Cursors.Wait;

            try
            {
                var fullTemplatePath = Main.Default.TemplatesFolder + "\\" + slipTemplate;
                var odt = new Odt(fullTemplatePath);
                // Template inputs are filled in memory first; the document is only written to disk
                // for email.
                fillTemplateOO(odt, objects);

                var tempPath = Path.GetTempPath();

                const string tempfile = ".odt";
                // DateTime.Now.Ticks keeps names distinct between documents made on the same day.
                var tempfilename = tempPath + "\\nominal." + DateTime.Now.Day + "." + DateTime.Now.Month + "." + DateTime.Now.Year + "." + DateTime.Now.Ticks + tempfile;

                if (viewType == ViewingType.email)
                {
                    odt.Save(tempfilename);
                    // When the user declines, the cursor is cleared here because the catch block
                    // will not run.
                    if (Message.ShowInfo("Do you wish to email form to: " + emailAddress + "?", "Confirmation", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                    {
                        Mouse.OverrideCursor = null;
                        return;
                    }
                    if (Main.Default.DocumentUseSMTP)
                    {
                        emailAttachmentSMTP(emailAddress, emailSubject, emailContent, tempfilename);

                    }
                    else
                    {
                        emailAttachmentOutlook(emailAddress, emailSubject, emailContent, tempfilename);
                    }

                }
                else if (viewType == ViewingType.view)
                {
                    odt.OpenInOo();
                }

                else if (viewType == ViewingType.print)
                {
                    odt.Print();
                }

                Mouse.OverrideCursor = null;
            }
            catch (Exception ex)
            {
                Message.Show("Error while generating document from template: " + slipTemplate + "\nPossible causes: template file not selected, wrong template selected or Open Office not installed\n", ex.Message);
                Mouse.OverrideCursor = null;
            }
        }
        /// <summary>
        /// Fills the input fields of an Open Office template from the public properties of the objects.
        /// </summary>
        internal static void fillTemplateOO(Odt odt, List<object> objects)
        {
            // Maps each property name to the index of the last object that has it, so later
            // objects overwrite earlier ones. Example: for [Invoice, SaleItem, SaleItem], a
            // property found on both items maps to index 2.
            var dictFieldToIndex = new Dictionary<string, int>();
            for (var i = 0; i < objects.Count; i++)
            {
                var members = objects[i].GetType().GetMembers();
                foreach (var m in members)
                {
                    if (m.MemberType == MemberTypes.Property)
                    {
                        dictFieldToIndex[m.Name] = i;
                    }
                }
            }

            // The numbered fields the SaleItems have filled, which keep their values.
            var filled = new HashSet<string>();
            // Each input field in the template is filled from a matching property, blanked as an
            // unused item slot, or marked as missing.
            foreach (string fieldname in odt.Inputs.FieldNames)
            {
                if (dictFieldToIndex.ContainsKey(fieldname))
                {
                    // find object
                    int objIndex = dictFieldToIndex[fieldname];

                    var obj = objects[objIndex];
                    //get value
                    var value = getStringValuefromObject(obj, fieldname);

                    // Every object of the SaleItem type gets its own field, in list order: the
                    // first uses the plain name and the k-th (k from 1) uses the name plus k.
                    // Example: three items fill "price", "price1" and "price2".
                    if (obj.GetType().Name == "SaleItem")
                    {
                        var objs = new List<object>();
                        for (var iItem = 0; iItem < objects.Count; iItem++)
                        {
                            if (objects[iItem].GetType() == obj.GetType())
                            {
                                objs.Add(objects[iItem]);
                            }
                        }
                        for (var iItem = 0; iItem < objs.Count; iItem++)
                        {
                            value = getStringValuefromObject(objs[iItem], fieldname);
                            if (iItem > 0)
                            {
                                odt.Inputs[fieldname + iItem.ToString()] = value;
                                // Recording the numbered field keeps the blanking branch below
                                // from clearing it. Field order matters: if "price1" is visited
                                // before "price", it is blanked first and then overwritten here.
                                filled.Add(fieldname + iItem.ToString());
                            }
                            else
                            {
                                odt.Inputs[fieldname] = value;
                            }
                        }

                    }


                    else
                    {
                        odt.Inputs[fieldname] = value;
                    }
                }
                else if (fieldname.EndsWith("1") || fieldname.EndsWith("2") || fieldname.EndsWith("3") || fieldname.EndsWith("4") || fieldname.EndsWith("5") || fieldname.EndsWith("6") || fieldname.EndsWith("7") || fieldname.EndsWith("8") || fieldname.EndsWith("9"))
                {
                    // Unmatched fields ending in 1 to 9 are taken to be item slots; those beyond
                    // the number of items are blanked.
                    if (!filled.Contains(fieldname))
                        odt.Inputs[fieldname] = "";
                }
                else
                {
                    // A field that matches no property and does not end in 1–9 shows a visible
                    // marker. Example: "discount" becomes "<<MISSING VALUE>>(discount)". Names
                    // ending in 0 also reach this branch.
                    odt.Inputs[fieldname] = "<<MISSING VALUE>>(" + fieldname + ")";
                }
            }
        }
        /// <summary>
        /// Sends the file as an attachment over SMTP from a fixed sender address, with UTF-8
        /// subject and body. Host, port, credentials and SSL come from settings. Send is
        /// synchronous, and any failure, including a non-numeric port in Convert.ToInt32, is thrown
        /// to the caller's catch.
        /// </summary>
        public static void emailAttachmentSMTP(string emailAddress, string emailSubject, string emailContent, string tempfile)
        {
            var fromAddress = new MailAddress("info@mailer.example");
            var toAddress = new MailAddress(emailAddress);

            var message = new System.Net.Mail.MailMessage(fromAddress, toAddress);
            message.Subject = emailSubject;
            message.Body = emailContent;
            message.BodyEncoding = System.Text.Encoding.UTF8;
            message.SubjectEncoding = System.Text.Encoding.UTF8;
            // Create  the file attachment for this e-mail message.
            var data = new Attachment(tempfile);
            message.Attachments.Add(data);
            // Send the message.
            var client = new SmtpClient(Main.Default.SMTPhost,
                                        Convert.ToInt32(Main.Default.SMTPport))
                         {
                             Credentials =
                                 new NetworkCredential(Main.Default.SMTPusername, Main.Default.SMTPpassword),
                             EnableSsl = Main.Default.SMTPSSL
                         };

            client.Send(message);
        }


        /// <summary>
        /// WORD
        /// </summary>
        /// <param name="objects"></param>
        /// <param name="slipTemplate"></param>
        /// <param name="viewType"></param>
        /// <param name="emailAddress"></param>
        /// <param name="emailSubject"></param>
        /// <param name="emailContent"></param>
        public static void printToTemplateWordX(List<object> objects, string slipTemplate, ViewingType viewType, string emailAddress = "", string emailSubject = "", string emailContent = "")
        {


            // The Word path fills the template through FormFiller and then branches on viewType.
            // Email and view get a PDF copy; edit, print and Google Docs use the .docx.
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                var dictFieldToIndex = new Dictionary<string, int>();
                for (var i = 0; i < objects.Count; i++)
                {

                    MemberInfo[] members = objects[i].GetType().GetMembers();
                    foreach (MemberInfo m in members)
                    {
                        // An indexer appears through reflection as a property named "Item" and
                        // cannot be read without an index, so it is left out of the field map.
                        if ((m.MemberType == MemberTypes.Property) && (m.Name != "Item"))
                        {
                            dictFieldToIndex[m.Name] = i;
                        }
                    }
                }



                var fullTemplatePath = Main.Default.TemplatesFolder + "\\" + slipTemplate;

                var formValues = new Dictionary<string, string>();
                foreach (var fieldname in dictFieldToIndex.Keys)
                {
                    int objIndex = dictFieldToIndex[fieldname];
                    object o = objects[objIndex];
                    // SaleItem properties are left out of the single-value form fields because
                    // they are filled per row from objs. InvoiceItem properties are not excluded
                    // here and still reach formValues.
                    if (o.GetType().Name != "SaleItem")
                    {
                        formValues[fieldname] = getStringValuefromObject(o, fieldname);
                    }
                   
                }

                var objs = new List<object>();
                for (var iItem = 0; iItem < objects.Count; iItem++)
                {
                    // Rows are passed to FormFiller in their original list order.
                    if ((objects[iItem].GetType().Name == "SaleItem") || (objects[iItem].GetType().Name == "InvoiceItem"))
                    {
                        objs.Add(objects[iItem]);
                    }
                }

                var report = FormFiller.GetWordReport(fullTemplatePath, objs,formValues);
                const string tempfile = ".docx";
                var tempPath = Path.GetTempPath();
                // The .docx and .pdf names each read DateTime.Now separately, so their tick parts
                // can differ; each path is kept in its own variable.
                var tempfilename = tempPath + "\\nominal." + DateTime.Now.Day + "." + DateTime.Now.Month + "." + DateTime.Now.Year + "." + DateTime.Now.Ticks + tempfile;
                var tempfilepdf = tempPath + "\\nominal." + DateTime.Now.Day + "." + DateTime.Now.Month + "." + DateTime.Now.Year + "." + DateTime.Now.Ticks + ".pdf";
                File.WriteAllBytes(tempfilename, report);
                var pr = new Process();
                // Documents and links open through the shell, with the program registered for them.
                pr.StartInfo.UseShellExecute = true;
               
                  
                // For email and view, Spire.Doc converts the saved .docx to PDF, and only the PDF
                // is sent or opened.
                if (viewType == ViewingType.email ||  viewType == ViewingType.view )
                {
                    var d = new Spire.Doc.Document(tempfilename);
                    d.SaveToFile(tempfilepdf, Spire.Doc.FileFormat.PDF);

                    switch (viewType)
                    {
                        case ViewingType.email:
                            if (Main.Default.DocumentUseSMTP)
                            {
                                emailAttachmentSMTP(emailAddress, emailSubject, emailContent, tempfilepdf);
                            }
                            else
                            {
                                emailAttachmentOutlook(emailAddress, emailSubject, emailContent, tempfilepdf);
                            }
                            break;
                        case ViewingType.view:
                            
                            pr.StartInfo.FileName = tempfilepdf;
                            pr.Start();
                            break;
                    }
                }

                else if (viewType == ViewingType.edit)
                {
                    pr.StartInfo.FileName = tempfilename;
                    pr.Start();
                }
                else if (viewType == ViewingType.print)
                {
                    // Starts Word itself with the quoted document path followed by the /mFilePrint
                    // switch, instead of opening the file through the shell.
                    var pathConverter = CommonFunctions.GetComponentPath(OfficeComponent.Word);
                    pr.StartInfo.FileName = pathConverter;
                    const string sParameter = "/mFilePrint";
                    pr.StartInfo.Arguments = "\"" + tempfilename + "\" " + sParameter;
                    pr.Start();
                }
                else if (viewType == ViewingType.googleDocs)
                {
                    // If login fails, nothing is uploaded or shown and no message appears. Logout
                    // runs after the upload whether or not an entry came back.
                    var gd = new GoogleDocs();

                    if (gd.Login(Main.Default.GoogleUsername, Main.Default.GooglePassword))
                    {
                        DocumentEntry cloudFile = gd.HandleUpload(tempfilename);
                        if (cloudFile != null)
                        {
                            // Appending "" turns the entry's AlternateUri into the string the
                            // shell opens, normally in the browser.
                            pr.StartInfo.FileName = cloudFile.AlternateUri + "";
                            pr.Start();
                        }
                        gd.Logout();
                    }

                }
                Mouse.OverrideCursor = null;
            }
            catch (Exception ex)
            {
                Message.Show("Error while generating document from template: " + slipTemplate + "\nPossible causes: template file not selected, wrong template selected or Microsoft Word not installed\n", ex.Message);
                Mouse.OverrideCursor = null;
            }
        }
        /// <summary>
        /// Creates an Outlook mail with the content as the HTML body and the file attached by
        /// value, with the full path as its display name. It shows the message window instead of
        /// sending, and the true argument to Display makes that window modal.
        /// </summary>
        public static void emailAttachmentOutlook(string emailAddress, string emailSubject, string emailContent, string tempfilepdf)
        {
            var ol = new Outlook.Application();
            var mail = (MailItem)(ol.CreateItem(Outlook.OlItemType.olMailItem));
            mail.To = emailAddress;
            mail.Subject = emailSubject;
            mail.HTMLBody = emailContent;
            mail.Attachments.Add(tempfilepdf, Outlook.OlAttachmentType.olByValue, 1, tempfilepdf);
            object oMissing = true;
            ((Outlook._MailItem)(mail)).Display(oMissing);
        }       
        /// <summary>
        /// Reads the named public property and turns it into display text. The property must exist
        /// on the object's type; callers only pass names taken from that type's own properties. The
        /// result is never empty: blank values become a single space, which both template fillers
        /// rely on.
        /// </summary>
        public static string getStringValuefromObject(object o ,string fieldName)
        {

            var propValue = o.GetType().GetProperty(fieldName).GetValue(o, null);
            var value = propValue == null ? "" : propValue.ToString();
            if (fieldName == "LineItems")
            {
                value = "";
                // LineItems must hold a List<PaySlipLineItem>; each item becomes one CRLF-ended
                // line with note, hours, rate and total.
                foreach (var item in propValue as List<PaySlipLineItem>)
                {
                    value += "Item: " + item.note + " hours: " + item.hours + " rate: " + item.rate + " total: " + item.total + "\r\n";
                }
            }
            else if (fieldName == "LeaveAccrued" || fieldName == "LeaveBalances")
            {
                value = "";
                foreach (var item in propValue as List<PaySlipLineItem>)
                {
                    value += "Leave type: " + item.note + " hours: " + item.hours + "\r\n";
                }
            }
            else if (fieldName.Contains("Date"))
            {
                if ((propValue != null) && (((DateTime)propValue).Ticks != 0))
                {
                    value = value.Split(' ')[0];
                }
                else
                value = "";
            }
            else
            {
                // A Decimal named "quantity" keeps its plain ToString text, so it is not shown as
                // money.
                if ((o.GetType().GetProperty(fieldName).PropertyType.Name == "Decimal") && (fieldName == "quantity"))
                {
                }
                else if (o.GetType().GetProperty(fieldName).PropertyType.Name == "Decimal")
                {
                    var d = new Decimal(0);
                    Decimal.TryParse(value, out d);
                    // Other Decimals use the current culture's currency format; for example, 12.5
                    // becomes "$12.50" under en-US.
                    value = string.Format("{0:c}", d);
                }
                else if (value != null && (value.Contains('.')))
                {
                    float c;
                    if (float.TryParse(value, out c))
                        value = string.Format("{0:c}", c);
                }
                else if (o.GetType().GetProperty(fieldName).PropertyType.Name == "Single" && !(value.Contains('.')))
                {
                    float c;
                    float.TryParse(value, out c);
                    value = string.Format("{0:c}", c);
                }
            }

            if (value == "" || value == null)
            {
                value = " ";
            }
            return value;
        }
    }
}
