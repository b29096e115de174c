/*
 * Checks that a ComboCollection bound to a ComboBox's Items through ItemsBase passes each Add,
 * Insert, Remove, RemoveAt and Clear on to the combo box before raising UpdateItems, and that its
 * indexer, Count and Contains read those same items.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ComboxExtended;
using Xunit;

namespace QuadeRio.Tests
{
    public class ComboCollectionTests
    {
        [Fact]
        public void ChangesReachTheComboBoxBeforeUpdateItemsIsRaised()
        {
            using (ComboBox combo = new ComboBox())
            {
                ComboCollection<ComboBoxItem> items = new ComboCollection<ComboBoxItem> { ItemsBase = combo.Items };
                List<string> seen = new List<string>();
                items.UpdateItems += (sender, e) => seen.Add(string.Join(",", combo.Items.Cast<object>()));
                ComboBoxItem red = new ComboBoxItem("Red", new System.Drawing.Bitmap(4, 4));
                // Add returns the index of the new item, 0 for the first one.
                Assert.Equal(0, items.Add(red));
                items.Add(new ComboBoxItem("Blue"));
                items.Insert(1, new ComboBoxItem("Green"));
                items.Remove(red);
                Assert.Same(combo.Items[0], items[0]);
                Assert.False(items.Contains(red));
                // The members CollectionBase brings see the same items.
                Assert.Equal(2, items.Count);
                Assert.Equal(new[] { "Green", "Blue" }, items.Cast<ComboBoxItem>().Select(i => i.ToString()));
                items.RemoveAt(0);
                items.Clear();
                // One entry per change, each holding the combo box's items when UpdateItems fired:
                // Add Red, Add Blue, Insert Green at 1, Remove Red, RemoveAt 0, Clear.
                Assert.Equal(new[] { "Red", "Red,Blue", "Red,Green,Blue", "Green,Blue", "Blue", "" }, seen);
            }
        }
    }
}
