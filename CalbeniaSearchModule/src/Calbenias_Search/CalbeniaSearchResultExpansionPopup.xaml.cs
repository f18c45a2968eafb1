/*
 * Fills the popup that opens from a Calbenia search result with three actions: open, edit and
 * send. The constructor calls InitializeComponent and then CreateExpansionListBox, which builds
 * the three list items around the result. It attaches each item's click to the matching handler
 * from the result's EventHandlers, when that handler exists. Last, it stores the XAML list box in
 * the inherited expansionListBox field.
 */
using CalbeniaSearchModule.Result_Builders;
using SearchModule.Search_Result;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace CalbeniaSearchModule.Calbenias_Search
{
    /// <summary>
    /// Interaction logic for CalbeniaSearchResultExpansionPopup.xaml
    /// </summary>
    public partial class CalbeniaSearchResultExpansionPopup : SearchResultExpansionPopup
    {
        /// <summary>
        /// The three items are kept in fields so their handlers can be attached after they are
        /// added to the list.
        /// </summary>
        CalbeniaSearchResultExpansionListBoxItem ListBoxItemOpenCalbenia;
        CalbeniaSearchResultExpansionListBoxItem ListBoxItemEditCalbenia;
        CalbeniaSearchResultExpansionListBoxItem ListBoxItemSendCalbenia;
        public CalbeniaSearchResultExpansionPopup(CalbeniaSearchResult searchResult)
            : base(searchResult)
        {
            // This must run before CreateExpansionListBox, which uses the XAML-defined
            // ListBoxExpansion.
            InitializeComponent();
            
            CreateExpansionListBox();
        }
        
        public override void CreateExpansionListBox()
        {
            // Selection is set before the new items are added, so on a first call with an empty
            // list nothing is selected.
            if(ListBoxExpansion.Items.Count >= 1)
            {
                ListBoxExpansion.SelectedIndex = 0;
            }
            // The `as` cast yields null for a non-Calbenia result, and the items then receive a
            // null result.
            CalbeniaSearchResult result = searchResult as CalbeniaSearchResult;
            ListBoxItemOpenCalbenia = new CalbeniaSearchResultExpansionListBoxItem("Open Calbenia", result);
            ListBoxItemEditCalbenia = new CalbeniaSearchResultExpansionListBoxItem("Edit Calbenia", result);
            ListBoxItemSendCalbenia = new CalbeniaSearchResultExpansionListBoxItem("Send Calbenia", result);

            ListBoxExpansion.Items.Add(ListBoxItemOpenCalbenia);
            ListBoxExpansion.Items.Add(ListBoxItemEditCalbenia);
            ListBoxExpansion.Items.Add(ListBoxItemSendCalbenia);
            // If the handlers object is not the Calbenia type, the cast gives null: the items are
            // still listed but none responds to clicks.
            CalbeniaSearchResultEventHandlers handlers = searchResult.EventHandlers as CalbeniaSearchResultEventHandlers;
            if(handlers != null)
            {
                if(handlers.OpenCalbeniaHandler != null)
                {
                    // Each call adds three new items, so running this method twice on one popup
                    // lists the actions twice.
                    ListBoxItemOpenCalbenia.ItemClicked += handlers.OpenCalbeniaHandler;
                }
                if(handlers.EditCalbeniaHandler != null)
                {
                    ListBoxItemEditCalbenia.ItemClicked += handlers.EditCalbeniaHandler;
                }
                if(handlers.SendCalbeniaHandler != null)
                {
                    ListBoxItemSendCalbenia.ItemClicked += handlers.SendCalbeniaHandler;
                }
            }

            // Assigned after the items are filled, so the inherited field refers to the populated
            // list box.
            this.expansionListBox = this.ListBoxExpansion;
        }
    }
}
