/*
 * Checks the static helpers for coordinate text, typed input, combo box binding and navigation
 * tree nodes. Most checks call a helper with fixed inputs and compare the result. TypingBox feeds
 * keys through the text box's own key-press handling, so the input rules can be seen in the typed
 * text.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Model.NvaTree;
using SyleNo.MyControl.Common.Helper;
using SyleNo.MyControl.Common.Models;
using SyleNo.MyControl.Controls;
using SyleNo.MyControl.MyControl;
using Xunit;

namespace SyleNo.Tests.Controls
{
    [Collection("WinForms")]
    public class HelperTests
    {
        private class TypingBox : UCTextBox
        {
            /// <summary>
            /// Each character goes through OnKeyPress. A character the box does not mark handled is
            /// inserted at the caret through SelectedText, as a keystroke would be, and the final
            /// Text is returned.
            /// </summary>
            public string Type(string keys)
            {
                foreach (char c in keys)
                {
                    var e = new KeyPressEventArgs(c);
                    OnKeyPress(e);
                    if (!e.Handled)
                    {
                        SelectedText = c.ToString();
                    }
                }
                return Text;
            }
        }

        private static List<TopUserInfoType> Users()
        {
            return new List<TopUserInfoType>
            {
                new TopUserInfoType { MainKey = "1", Text = "Tower" },
                new TopUserInfoType { MainKey = "2", Text = "Apron" }
            };
        }

        [Fact]
        public void Coordinates_ToAndFromDegreeMinuteSecondText()
        {
            // Output is degrees and decimal minutes: 10.25 is 10 degrees and 0.25*60 = 15.0
            // minutes, and 10.2525 gives 0.2525*60 = 15.15. Positive longitude is E and negative
            // latitude is S.
            Assert.Equal("10°15.0' E", CoordinatesHelper.GetLongitudeValue(10.25));
            Assert.Equal("10°15.0' S", CoordinatesHelper.GetLatitudeValue(-10.25));
            Assert.Equal("10°15.15' E", CoordinatesHelper.GetLongitudeValue(10.2525));
            Assert.Equal("10°15.15' S", CoordinatesHelper.GetLatitudeValue(-10.2525));
            // ChangeValue splits a value into degrees, minutes and whole seconds without the sign,
            // since 0.15 minutes is 9 seconds. TimeToValue reverses it as 10 + 15/60 + 9/3600 =
            // 10.2525, and 36 seconds gives 10 + 0.25 + 0.01 = 10.26. ChangeToDFM keeps the minus
            // sign and prints seconds to four places.
            Assert.Equal("10|15|9", CoordinatesHelper.ChangeValue(-10.2525));
            Assert.Equal(10.2525, CoordinatesHelper.TimeToValue("10", "15", "9"), 6);
            Assert.Equal(10.26, CoordinatesHelper.ChangeToDu("10", "15", "36"), 6);
            Assert.Equal("-10°15'9.0000\"", CoordinatesHelper.ChangeToDFM(-10.2525));
        }

        [Fact]
        public void TypedInput_IsCheckedByKind()
        {
            // Three decimals fail where two pass, and a negative fails the non-negative kind. 12
            // fails the unsigned kind when 10 is given, and the regex kind needs the whole text to
            // match.
            Assert.False(TextBoxHelper.CheckInputType("1.234", TextInputType.Floating, 100, 0, 2));
            Assert.True(TextBoxHelper.CheckInputType("1.23", TextInputType.Floating, 100, 0, 2));
            Assert.False(TextBoxHelper.CheckInputType("-5", TextInputType.NonNegativeDecimal, 100, -100));
            Assert.False(TextBoxHelper.CheckInputType("12", TextInputType.UnsignedInt, 10, 0));
            Assert.True(TextBoxHelper.CheckInputType("abc", TextInputType.Regex, 0, 0, 2, "^[a-z]+$"));
            Assert.False(TextBoxHelper.CheckInputType("ab1", TextInputType.Regex, 0, 0, 2, "^[a-z]+$"));

            using (var box = new TypingBox { InputType = TextInputType.Floating, DecLength = 2, MaxValue = 360, MinValue = -360 })
            {
                // The fourth decimal is refused, leaving -1.23, which OldText also holds. With a
                // 360 maximum, typing 365 keeps only 36, because the last 5 would make 365.
                Assert.Equal("-1.23", box.Type("-1.234"));
                Assert.Equal("-1.23", box.OldText);
                box.Text = "";
                Assert.Equal("36", box.Type("365"));
            }
        }

        [Fact]
        public void ComboBoxes_FillSelectAndRead_FromRecordsAndEnums()
        {
            var records = new VpComboBox();
            var items = new VpComboBox();
            var byEnum = new VpComboBox();
            var byEnumItems = new VpComboBox();
            using (Form form = new Form())
            {
                form.Controls.AddRange(new Control[] { records, items, byEnum, byEnumItems });
                var users = Users();

                // Binding with the default flag is expected to select Apron, key 2. Casting
                // users[0] to object picks the overload that selects by record.
                VpComboBoxHelper.BindingComboBox(records, users, isDefautValue: true);
                Assert.Equal("Apron", VpComboBoxHelper.GetComboBoxText(records));
                Assert.Equal("2", VpComboBoxHelper.GetComboBoxValue(records));
                VpComboBoxHelper.SetComboBoxValue(records, (object)users[0]);
                Assert.Equal("Tower", VpComboBoxHelper.GetComboBoxText(records));

                // Item binding leaves nothing selected until SetComboBoxItem is called; the
                // selected ComboBoxItem carries the original record in SelectData.
                VpComboBoxHelper.BindingComboBoxItems(items, users);
                Assert.Equal(-1, items.SelectedIndex);
                VpComboBoxHelper.SetComboBoxItem(items, users[0]);
                Assert.Equal("1", VpComboBoxHelper.GetComboBoxValue(items));
                Assert.Same(users[0], ((ComboBoxItem)VpComboBoxHelper.GetComboBoxItem(items)).SelectData);

                // Both enum bindings must show the same display text, while ToString gives the
                // member name.
                VpComboBoxHelper.BindingEnum<TextInputType>(byEnum, true);
                VpComboBoxHelper.BindingEnumItems<TextInputType>(byEnumItems, true);
                Assert.Equal("不限制", byEnum.Text);
                Assert.Equal("NoControl", byEnum.ToString());
                Assert.Equal(byEnum.Text, byEnumItems.Text);
                Assert.Equal(byEnum.ToString(), byEnumItems.ToString());
            }
        }

        [Fact]
        public void NavigationTree_BuildsNodesAndFindsTheNodeThatLoadsChildren()
        {
            VpTreeNode root = VpTreeViewHelper.CreateNode("root", "机场", order: 1);
            root.CanLoadChild = true;
            // NodeData names an assembly and a type separated by '|', and the created node is
            // expected to hold an instance of that type. An unknown type, or a string with no '|',
            // gives null.
            var data = new NvaTreeNodeBase { Name = "rwy", Value = "跑道", Order = 5, NodeData = "SyleNo|SyleNo.MyControl.Common.Models.NvaNodeBase" };
            VpTreeNode child = VpTreeViewHelper.CreateNode(data, NvaNodeRightType.ReadWrite, default(NvaRootNodesEnum));
            VpTreeNode leaf = VpTreeViewHelper.CreateNode(new NvaNodeBase(), NvaNodeRightType.ReadWrite, default(NvaRootNodesEnum), obj: "tag");
            root.Nodes.Add(child);
            child.Nodes.Add(leaf);

            Assert.IsType<NvaNodeBase>(child.NodeData);
            // From the leaf two levels down, the nearest ancestor with CanLoadChild set is the
            // root.
            Assert.Same(root, VpTreeViewHelper.GetCanLoadChildNode(leaf));
            Assert.Null(VpTreeViewHelper.CreateNodeData("SyleNo|No.Such.Type"));
            Assert.Null(VpTreeViewHelper.CreateNodeData("no separator"));
        }
    }
}
