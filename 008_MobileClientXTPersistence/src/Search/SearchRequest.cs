/*
 * Holds a search text and splits it into items on a configurable separator, which is a space by
 * default. The exported evaluator turns each item into an upper-cased prefix pattern and an
 * upper-cased contains wildcard pattern, and keeps the original item next to them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using NLog;

namespace MobileClientXT.Persistence.Search
{
    public class SearchRequest
    {
        private string searchText;
        private char searchItemSeparator;
        private const char DEFAULT_SEARCH_ITEM_SEPERATOR = ' ';

        public SearchRequest()
        {
            this.searchText = "";
            this.searchItemSeparator = DEFAULT_SEARCH_ITEM_SEPERATOR;
        }

        public SearchRequest(string searchText)
        {
            // Null is accepted here, and SearchItems then returns an empty array.
            this.searchText = searchText;
            this.searchItemSeparator = DEFAULT_SEARCH_ITEM_SEPERATOR;
        }


        public string SearchText
        {
            get { return searchText; }
            set
            {
                searchText = value;
            }
        }


        public char SearchItemSeparator
        {
            get { return searchItemSeparator; }
            set
            {
                searchItemSeparator = value;
            }
        }

        public string[] SearchItems
        {
            get
            {
                if (!String.IsNullOrEmpty(this.SearchText))
                {
                    // String.Split without options keeps empty entries, so "ab  cd" with two
                    // spaces gives "ab", "" and "cd".
                    return this.SearchText.Split(this.SearchItemSeparator);
                }
                else
                {
                    return new string[0];
                }
            }
        }


    }

    [Export(typeof(ISearchItemEvaluator))]
    public class SearchItemEvaluatorIBatis : ISearchItemEvaluator
    {
        public List<Tuple<String, String, String>> EvaluateItems(SearchRequest request)
        {
            List<Tuple<String, String, String>> result = new List<Tuple<string, string, string>>();
            // A null request or an empty text gives an empty list rather than null.
            if (request != null && (!String.IsNullOrEmpty(request.SearchText)))
            {
                foreach (string searchItem in request.SearchItems)
                {
                    string preparedSearchItem = searchItem.ToUpper();
                    // The item "ab" becomes ("AB%", "%AB%", "ab"): a prefix pattern, a contains
                    // pattern and the untouched item. ToUpper uses the current culture.
                    result.Add(new Tuple<string, string, string>(preparedSearchItem + "%", "%" + preparedSearchItem + "%", searchItem));
                }
            }
            return result;
        }
    }
}
