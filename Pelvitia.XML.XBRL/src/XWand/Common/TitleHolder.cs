/*
 * The title-handling contract that Arc and Locator extend: a bool check, add, insert given a
 * reference Title, remove, and the list.
 */
namespace Pelvitia.XML.XBRL.XWand.Common
{
    using System;
    using System.Runtime.InteropServices;
    [Guid("74D12C5A-DAC8-4023-AE7F-DA8C80A9D943")]
    public interface TitleHolder
    {
        /// <summary>
        /// hasTitles answers with a bool without returning a list; Titles returns the full
        /// TitleList.
        /// </summary>
        bool hasTitles();
        void addTitle(Title title);
        void insertTitle(Title title, Title ref_Renamed);
        bool removeTitle(Title title);
        TitleList Titles { get; }
    }
}
