using System;
using System.Collections.Generic;

namespace MobileClientXT.Persistence.Search
{
    /// <summary>
    /// Turns a SearchRequest into filter triples.
    /// </summary>
    public interface ISearchItemEvaluator
    {
        /// <summary>
        /// Mit SearchItem.Tag wird üner den Evaluator entschieden, ob und wie das Item genutzt wird.
        /// Rückgabe: Liste(Tabelle, Feld, Wert)
        /// </summary>
        /// <param name="request"></param>
        /// <returns>Liste(Tabelle, Feld, Wert)</returns>
        List<Tuple<string, string, string>> EvaluateItems(SearchRequest request);
    }
}
