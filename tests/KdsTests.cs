using System.Linq;
using System.Windows.Forms;
using GUIs.Common.Split;
using GUIs.Raw;
using StandardUtilities;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The split screen's own buttons: SplitUC applies the split on Finalize, leaves it on Logout
    /// and adds a check on Order_Add, and no other control of the screen sends these.
    /// </summary>
    public class KdsTests
    {
        [Fact]
        public void The_split_navigation_offers_apply_cancel_and_add_check()
        {
            using (var nav = new SplitNavigation())
            {
                var fns = nav.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>().Prepend(c))
                    .OfType<IFunctionButton>().Select(b => b.FunctionNumber).ToList();
                Assert.Contains(FnNumbers.Finalize, fns);
                Assert.Contains(FnNumbers.Logout, fns);
                Assert.Contains(FnNumbers.Order_Add, fns);
                Assert.Equal(fns.Count, fns.Distinct().Count());
            }
        }
    }
}
