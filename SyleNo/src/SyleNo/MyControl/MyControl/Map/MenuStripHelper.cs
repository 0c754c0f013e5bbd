/*
 * Builds a UCMap's right-click menu from two lists of MenuStripDetail trees: a built-in Tools
 * group and entries added by callers. InitMenu clears the ContextMenuStrip and rebuilds it,
 * defaults first, each level sorted by Seq. AddContextMenu and AddChildContextMenu walk each tree
 * recursively, creating ToolStripMenuItems. Only leaf entries get their Method attached as a click
 * handler, and it is called with the map as sender. The built-in handlers open the colour and
 * rotation forms or clear the map's selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SyleNo.Common.Model;
using SyleNo.MyControl.Common.Helper;

namespace SyleNo.MyControl.MyControl.Map
{
    [Description("地图右键帮助类")]
    public class MenuStripHelper
    {
        /// <summary>
        /// 地图
        /// </summary>
        UCMap _map;

        /// <summary>
        /// 上下文菜单
        /// </summary>
        ContextMenuStrip _contextMenuStrip;


        /// <summary>
        /// 是否使用默认菜单
        /// </summary>
        public bool IsDefault { get; set; } = true;

        /// <summary>
        /// 默认菜单集合
        /// </summary>
        public List<MenuStripDetail> DefaultMenu;

        /// <summary>
        /// 自定义菜单集合
        /// </summary>
        public List<MenuStripDetail> CustomMenu;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="map"></param>
        public MenuStripHelper(UCMap map, ContextMenuStrip mainMenu)
        {
            _map = map;
            _contextMenuStrip = mainMenu;
            // DefaultMenu is filled before any InitMenu call. Nothing appears on the strip until
            // InitMenu or AddCustomMenu adds it.
            InitDefaultMenu();
            CustomMenu = new List<MenuStripDetail>();
        }

        /// <summary>
        /// 初始化默认菜单
        /// </summary>
        public void InitDefaultMenu()
        {
            // One top-level Tools item whose three leaves call the private handlers below. Those
            // handlers receive the map as sender because the click closures pass _map to Method.
            DefaultMenu = new List<MenuStripDetail>
            {
                new MenuStripDetail{
                    Name =  "Tools",
                    Text = "工具",
                    Seq = 1,
                    ChildMenuStrip = new List<MenuStripDetail> {
                        new MenuStripDetail{
                            Name =  "BackColor",
                            Text = "背景颜色",
                            Seq = 1,
                            Method = UpdateMapBackColor
                        },
                        new MenuStripDetail{
                            Name =  "Rotate",
                            Text = "地图旋转",
                            Seq = 2,
                            Method = UpdateMapRotition
                        },
                        new MenuStripDetail{
                            Name =  "ClearSelect",
                            Text = "清除选中",
                            Seq = 3,
                            Method = ClearSelectShape
                        }
                    }
                }
            };
        }

        /// <summary>
        /// 初始化菜单
        /// </summary>
        public void InitMenu()
        {
            _contextMenuStrip.Items.Clear();
            if (_map != null && _contextMenuStrip != null)
            {
                //添加默认菜单
                if (IsDefault && DefaultMenu != null && DefaultMenu.Count > 0)
                {
                    foreach (var menu in DefaultMenu.OrderBy(o => o.Seq))
                    {
                        AddContextMenu(menu);
                    }
                }

                //添加自定义菜单
                if (CustomMenu != null && CustomMenu.Count > 0)
                {
                    foreach (var menu in CustomMenu.OrderBy(o => o.Seq))
                    {
                        AddContextMenu(menu);
                    }
                }
            }
        }

        /// <summary>
        /// 清理自定义
        /// </summary>
        public void ClearCustom()
        {
            // Only the list is emptied. Items already on the strip stay until the next InitMenu
            // rebuilds it.
            CustomMenu.Clear();
        }

        /// <summary>
        /// 添加右键菜单
        /// 递归添加
        /// </summary>
        /// <param name="menu"></param>
        private void AddContextMenu(MenuStripDetail menu)
        {
            // A null entry, an entry with empty Text, or one with IsShow false is skipped,
            // together with all of its children.
            if (menu != null && !string.IsNullOrEmpty(menu.Text) && menu.IsShow)
            {
                // An empty Name becomes "tsmi", so several unnamed items can share that name.
                ToolStripMenuItem item = new ToolStripMenuItem(menu.Text)
                {
                    Enabled = menu.IsEnable,
                    Visible = menu.IsShow,
                    Name = string.IsNullOrEmpty(menu.Name) ? "tsmi" : menu.Name,
                    Tag = menu.Tag,
                    Checked = menu.Check
                };

                //如果存在子菜单，则递归绑定
                if (menu.ChildMenuStrip != null && menu.ChildMenuStrip.Count > 0)
                {
                    // An entry with children becomes a submenu only. Its own Method is not
                    // attached even when set.
                    foreach (var child in menu.ChildMenuStrip.OrderBy(o => o.Seq))
                    {
                        AddChildContextMenu(item, child);
                    }
                }
                else if (menu.Method != null)
                {
                    // The closure captures this entry. On click, Method gets _map as sender and an
                    // ExtemdEventArgs holding Param and the clicked ToolStripMenuItem.
                    item.Click += (clickedItem, args) => { menu.Method(_map, new ExtemdEventArgs(menu.Param, clickedItem)); };
                }

                _contextMenuStrip.Items.Add(item);
                // IsGroup adds a separator right after the item, closing a visual group.
                if (menu.IsGroup)
                {
                    ToolStripSeparator separator = new ToolStripSeparator();
                    _contextMenuStrip.Items.Add(separator);
                }
            }
        }

        /// <summary>
        /// 添加子菜单项
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="menu"></param>
        public void AddChildContextMenu(ToolStripMenuItem parent, MenuStripDetail menu)
        {
            if (menu != null && !string.IsNullOrEmpty(menu.Text) && menu.IsShow)
            {
                // Unlike top-level items, children take CheckOnClick rather than Check, so a
                // child's Check value is not applied.
                ToolStripMenuItem child = new ToolStripMenuItem(menu.Text)
                {
                    Enabled = menu.IsEnable,
                    Visible = menu.IsShow,
                    Name = string.IsNullOrEmpty(menu.Name) ? "tsmi" : menu.Name,
                    Tag = menu.Tag,
                    CheckOnClick = menu.CheckOnClick
                };

                //如果存在子菜单，则递归绑定
                if (menu.ChildMenuStrip != null && menu.ChildMenuStrip.Count > 0)
                {
                    foreach (var c in menu.ChildMenuStrip.OrderBy(o => o.Seq))
                    {
                        AddChildContextMenu(child, c);
                    }
                }
                else if (menu.Method != null)
                {
                    child.Click += (clickedItem, args) => { menu.Method(_map, new ExtemdEventArgs(menu.Param, clickedItem)); };
                }

                parent.DropDownItems.Add(child);
                if (menu.IsGroup)
                {
                    ToolStripSeparator separator = new ToolStripSeparator();
                    parent.DropDownItems.Add(separator);
                }
            }
        }

        /// <summary>
        /// 添加自定义菜单
        /// </summary>
        /// <param name="custom"></param>
        public void AddCustomMenu(MenuStripDetail custom)
        {
            // The entry is kept in CustomMenu, so the next InitMenu builds it again.
            CustomMenu.Add(custom);
            // The item is appended after whatever the strip holds now, ignoring Seq. It moves to
            // its Seq position only when InitMenu rebuilds the strip.
            AddContextMenu(custom);
        }

        /// <summary>
        /// 修改地图背景颜色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UpdateMapBackColor(object sender, EventArgs e)
        {
            if (sender != null)
            {
                var map = sender as UCMap;
                if (map != null)
                {
                    // The form below becomes a child control of the map, so finding one among
                    // map.Controls means it is already open. This keeps at most one colour form
                    // per map.
                    if (map.Controls.OfType<FrmMapColorManage>().Any())
                    {
                        MessageHelper.Intance.Warning("窗体已经打开", null);
                        return;
                    }

                    var form = new FrmMapColorManage(map);
                    // The form is centred horizontally on the cursor with its top at the cursor,
                    // then converted to map client coordinates. For example, a 240-pixel-wide form
                    // with the cursor at screen X 500 starts at screen X 380.
                    var frmLocation = map.PointToClient(new Point(Control.MousePosition.X - form.Width / 2, Control.MousePosition.Y));
                    // A child form must not be top-level before Parent is set. Setting Parent to
                    // the map is what puts the form into map.Controls for the check above.
                    form.TopLevel = false;
                    form.Location = frmLocation;
                    form.TopMost = true;
                    form.Show();
                    form.Parent = map;
                    form.BringToFront();
                }
            }
        }

        /// <summary>
        /// 修改地图旋转角度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UpdateMapRotition(object sender, EventArgs e)
        {
            if (sender != null && sender is UCMap)
            {
                var map = sender as UCMap;
                var angle = map.GetRatition();

                FrmRotation form = new FrmRotation(map, angle);
                var location = new Point(Control.MousePosition.X, Control.MousePosition.Y);
                // The rotation form stays top-level and is owned by the map, so its Location is
                // the cursor position in screen coordinates, set after Show.
                form.Show(map);
                form.Location = location;
                form.BringToFront();
            }
        }

        /// <summary>
        /// 清理选中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClearSelectShape(object sender, EventArgs e)
        {
            // Uses the helper's own map rather than the sender, unlike the two handlers above.
            _map.ClearSelect();
        }

    }

    /// <summary>
    /// 右键菜单详情类
    /// </summary>
    public class MenuStripDetail : BaseDal
    {
        public string Name { get; set; }

        public string Text { get; set; }

        public object Tag { get; set; }

        public bool IsGroup { get; set; }

        public int Seq { get; set; }

        public bool IsEnable { get; set; } = true;

        public bool IsShow { get; set; } = true;

        public object Param { get; set; }

        public bool CheckOnClick { get; set; }

        public bool Check { get; set; }

        /// <summary>
        /// Called only for leaf entries, with the map as sender and an ExtemdEventArgs as the event
        /// data.
        /// </summary>
        public EventHandler Method { get; set; }

        public List<MenuStripDetail> ChildMenuStrip { get; set; }
    }

    /// <summary>
    /// 右键菜单扩展事件类
    /// </summary>
    public class ExtemdEventArgs : EventArgs
    {
        public ExtemdEventArgs(object _params, object _sender)
        {
            Params = _params;
            // Holds the clicked menu item, which is the Click event's sender.
            Control = _sender;
        }

        public object Params { get; set; }

        public object Control { get; set; }
    }
}
