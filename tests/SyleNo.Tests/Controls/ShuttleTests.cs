/*
 * Walks the two-list shuttle control through one session: it is loaded, filtered, moved both ways
 * and saved. Items are CheckBoxes in the right panel, and moves go through the arrow picture
 * boxes. LeftTargetData is polled with Ui.Until after each move.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SyleNo.Common.InterfaceDal;
using SyleNo.MyControl;
using SyleNo.MyControl.Common.Models;
using SyleNo.MyControl.MyControl.UControl;
using Xunit;

namespace SyleNo.Tests.Controls
{
    [Collection("WinForms")]
    public class ShuttleTests
    {
        [Fact]
        public void Shuttle_MovesTickedItemsFiltersTheRightListAndSaves()
        {
            var all = new List<IBaseDal>
            {
                new TopUserInfoType { MainKey = "1", Text = "A1" },
                new TopUserInfoType { MainKey = "2", Text = "A2" },
                new TopUserInfoType { MainKey = "3", Text = "B1" }
            };
            var shuttle = new UCShuttleControl();
            using (Form form = Ui.Host(shuttle))
            {
                // The first list becomes the left side, and the remaining items of all, here only
                // A2, are expected on the right.
                shuttle.InitData(new List<IBaseDal> { all[0], all[2] }, all);
                Assert.Equal(new[] { all[0], all[2] }, shuttle.LeftInitData);
                FlowLayoutPanel right = Ui.Child<FlowLayoutPanel>(shuttle, "flpRight");
                CheckBox a2 = right.Controls.OfType<CheckBox>().Single();
                Assert.Equal("A2", a2.Text);

                // The filter box hides right-hand items whose text does not match, and clearing it
                // shows them again.
                Ui.Child<TextBox>(shuttle, "txtValue").Text = "B";
                Assert.False(a2.Visible);
                Ui.Child<TextBox>(shuttle, "txtValue").Text = "";
                Assert.True(a2.Visible);

                Ui.Click(Ui.Child<CheckBox>(shuttle, "cbLeftAll"));
                Ui.Click(Ui.Child<PictureBox>(shuttle, "pbToRight"));
                Assert.True(Ui.Until(() => shuttle.LeftTargetData.Count == 0));
                Assert.Equal(3, right.Controls.Count);
                // Only A2 stays ticked on the right, so moving left leaves it as the only left
                // item.
                foreach (CheckBox box in right.Controls)
                {
                    box.Checked = box == a2;
                }
                Ui.Click(Ui.Child<PictureBox>(shuttle, "pbToLeft"));
                Assert.True(Ui.Until(() => shuttle.LeftTargetData.Count == 1));
                Assert.Same(all[1], shuttle.LeftTargetData.Single());

                // Select-all under a filter moves only the shown items.
                Ui.Child<TextBox>(shuttle, "txtValue").Text = "B";
                // With B1 the only item shown, the left side ends up with A2 and B1, two items.
                // Waiting for three must therefore run out its ten seconds and return false.
                Ui.Click(Ui.Child<CheckBox>(shuttle, "cbRightAll"));
                Ui.Click(Ui.Child<PictureBox>(shuttle, "pbToLeft"));
                Assert.False(Ui.Until(() => shuttle.LeftTargetData.Count == 3));
                Assert.Contains(all[2], shuttle.LeftTargetData);

                // The save button's text shows in the skin's font colour on the skin's control colour.
                Button save = Ui.Child<Button>(shuttle, "btnSave");
                // The button must use the skin's own font object and show at least one pixel of
                // each skin colour.
                Assert.Same(SkinManager.CurrentSkin.ThemeFont, save.Font);
                Assert.InRange(Ui.Pixels(save, save.ClientRectangle, c => c.ToArgb() == SkinManager.CurrentSkin.FontColor.ToArgb()), 1, int.MaxValue);
                Assert.InRange(Ui.Pixels(save, save.ClientRectangle, c => c.ToArgb() == SkinManager.CurrentSkin.DefaultControlColor.ToArgb()), 1, int.MaxValue);
                UCShuttleControl saved = null;
                // Clicking save raises SaveEvent with the shuttle as its last argument.
                shuttle.SaveEvent += (s, e, my) => saved = my;
                Ui.Click(save);
                Assert.Same(shuttle, saved);
            }
        }
    }
}
