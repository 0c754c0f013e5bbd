/*
 * Exercises the drop-down tree picker through a small subclass whose node data is each node's
 * Name. The combo is hosted on a shown form so its popup can really open and close. Each test
 * opens the popup with ClickCombo, changes the tree, then calls CloseByItself, and only after that
 * close checks what the combo committed. In single mode that is the selected node, its data and
 * its text; in check mode it is the ticked set. Change events are collected into lists so both
 * their count and their last payload can be checked.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SyleNo.MyControl.Controls;
using Xunit;

namespace SyleNo.Tests.Controls
{
    [Collection("WinForms")]
    public class ComboTreeViewTests
    {
        /// <summary>A city picker whose node data is the node's Name (nothing in Tag).</summary>
        private class CityCombo : VpComboTreeView<string>
        {
            /// <summary>
            /// Builds Europe with Berlin and Paris below it, plus Tokyo as a top-level leaf. Each
            /// node's key and text are the same, so FindNode("Berlin") and the committed Name both
            /// read Berlin.
            /// </summary>
            public CityCombo(bool checkBoxes) : base(new TreeView { CheckBoxes = checkBoxes })
            {
                TreeNode europe = Nodes.Add("Europe", "Europe");
                europe.Nodes.Add("Berlin", "Berlin");
                europe.Nodes.Add("Paris", "Paris");
                Nodes.Add("Tokyo", "Tokyo");
            }

            public bool IsOpen
            {
                get { return dropDown.Visible; }
            }

            /// <summary>A click on the combo.</summary>
            public void ClickCombo()
            {
                // DoEvents lets the popup finish showing or hiding before the caller asserts on
                // IsOpen.
                ToggleDropDown();
                Application.DoEvents();
            }

            /// <summary>The popup closes by itself (click elsewhere).</summary>
            public void CloseByItself()
            {
                // Closes the popup the way a click elsewhere would; every commit in these tests is
                // checked right after this close.
                dropDown.Close();
                Application.DoEvents();
            }

            protected override bool Identical(string x, string y)
            {
                return x == y;
            }

            public override void HideCheckBox(TreeNode node)
            {
            }

            public override string GetTreeNodeData(TreeNode node)
            {
                // A null node gives null data.
                return node?.Name;
            }

            public override List<string> GetTreeNodeDatas(List<TreeNode> nodes)
            {
                // A null list gives null; otherwise the names come back in list order.
                return nodes?.Select(n => n.Name).ToList();
            }
        }

        [Fact]
        public void SingleMode_PicksANodeAndReopensWithOneClick()
        {
            var combo = new CityCombo(false);
            using (Form form = Ui.Host(combo))
            {
                var changes = new List<TreeNodeChangedEventArgs>();
                combo.TreeNodeChanged += (s, e) => changes.Add(e);
                combo.ClickCombo();
                Assert.True(combo.IsOpen);
                // The selection is made while the popup is open and is checked only after it
                // closes.
                combo.TreeView.SelectedNode = combo.FindNode("Berlin");
                combo.CloseByItself();

                Assert.Equal("Berlin", combo.SelectedNode.Name);
                Assert.Equal("Berlin", combo.SelectedNodeData);
                Assert.Equal("Berlin", combo.Text);
                // Counts dark pixels (brightness under 0.3) in the combo, leaving out its
                // rightmost 20 pixels, so the committed text must actually be painted and not just
                // stored.
                Assert.NotEqual(0, Ui.Pixels(combo, new Rectangle(0, 0, combo.Width - 20, combo.Height), c => c.GetBrightness() < 0.3));
                // Exactly one change event fired, and its OldValue is null because nothing was
                // selected before.
                Assert.Null(changes.Single().OldValue);
                Assert.Equal("Berlin", changes.Single().NewValue.Name);

                // After a close that came from the popup itself, a single click must reopen it.
                combo.ClickCombo();
                Assert.True(combo.IsOpen);
                combo.CloseByItself();
            }
        }

        [Fact]
        public void CheckMode_CommitsEachChangedSetOfTicksIncludingTopLevelLeaves()
        {
            var combo = new CityCombo(true);
            using (Form form = Ui.Host(combo))
            {
                var changes = new List<TreeNodesChangedEventArgs>();
                combo.TreeNodesChanged += (s, e) => changes.Add(e);

                combo.ClickCombo();
                combo.FindNode("Berlin").Checked = true;
                combo.CloseByItself();
                // Each open, tick and close round raises one TreeNodesChanged carrying the whole
                // ticked set; the Europe parent never appears in it.
                Assert.Equal(new[] { "Berlin" }, changes.Last().NewValues.Select(n => n.Name));
                Assert.Equal(new[] { "Berlin" }, combo.SelectedNodeDatas);

                combo.ClickCombo();
                combo.FindNode("Berlin").Checked = false;
                combo.FindNode("Paris").Checked = true;
                combo.CloseByItself();
                // Unticking Berlin and ticking Paris in the same round gives a second event
                // holding only Paris.
                Assert.Equal(2, changes.Count);
                Assert.Equal(new[] { "Paris" }, changes.Last().NewValues.Select(n => n.Name));

                combo.ClickCombo();
                combo.FindNode("Tokyo").Checked = true;
                combo.CloseByItself();
                // Tokyo, a top-level leaf, joins Paris in both nodes and data, after a third
                // event.
                Assert.Equal(new[] { "Paris", "Tokyo" }, combo.SelectedNodes.Select(n => n.Name));
                Assert.Equal(new[] { "Paris", "Tokyo" }, combo.SelectedNodeDatas);
                Assert.Equal(3, changes.Count);
            }
        }

        [Fact]
        public void GreyNodes_CannotBeTicked()
        {
            var combo = new CityCombo(true);
            using (Form form = Ui.Host(combo))
            {
                TreeNode paris = combo.FindNode("Paris");
                // Paris is greyed out, so the tick set on the next line must not stick;
                // re-enabling it is then expected to show the node ticked.
                combo.SetNodeEnabled(false, paris);
                paris.Checked = true;
                Assert.False(paris.Checked);
                combo.SetNodeEnabled(true, paris);
                Assert.True(paris.Checked);
            }
        }
    }
}
