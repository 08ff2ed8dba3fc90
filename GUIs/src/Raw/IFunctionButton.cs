using StandardDataDb.Entities;
using StandardUtilities;
using System;

namespace GUIs.Raw
{
    /// <summary>
    /// A button that runs a function (number and arguments) and remembers the last article data it
    /// was filled with.
    /// </summary>
    public interface IFunctionButton
    {
        FnNumbers FunctionNumber { get; set; }
        String FunctionArg1 { get; set; }
        String FunctionArg2 { get; set; }
        String FunctionArg3 { get; set; }
        Boolean FunctionYesOrNo { get; set; }
        decimal? LastArticlePrice { get; set; }
        PriceLevels LastPriceLevel { get; set; }
        decimal? LastArticleQty { get; set; }
        Boolean LastArticleIsStock { get; set; }
        decimal? OpenQty { get; set; }
    }
}
