/*
 * Abstract WinForms TreeNode that implements ITreeNodeBase. The node's identity and label stay in
 * TreeNode's own Name and Text, reached through explicit interface members and through Key and
 * Value. Every other member is a virtual auto-property a subclass may override. Rights default to
 * ReadWrite and form loading defaults to on. DeleteData and Verify are default hooks that do
 * nothing until overridden.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using SyleNo.Common.Model.NvaTree;


namespace SyleNo.MyControl.Common.Models
{
    /// <summary>
    /// 树节点基类
    /// </summary>
    public abstract class TreeNodeBase : TreeNode, ITreeNodeBase
    {
        #region ITreeNodeBase实现

        /// <summary>
        /// Explicit members forward to TreeNode's Name and Text, so interface callers and the
        /// TreeView see the same values.
        /// </summary>
        string ITreeNodeBase.Name { get => Name; set => Name = value; }
        string ITreeNodeBase.Text { get => Text; set => Text = value; }

        public virtual int Order
        {
            get;set;
        }

        public virtual bool UseDoubleClick
        {
            get; set;
        }

        public virtual List<ITreeNodeBase> Childs
        {
            get; set;
        }

        public virtual bool CanLoadChild
        {
            get; set;
        }

        public virtual bool CanDelete
        {
            get; set;
        }

        public virtual object NodeData
        {
            get; set;
        }

        public virtual NvaNodeRightType RightType
        {
            // New nodes start with read-write rights unless a subclass or caller changes them.
            get;set;
        } = NvaNodeRightType.ReadWrite;

        public virtual bool CanLoadWinform
        {
            // Form loading is on by default.
            get; set;
        } = true;

        public virtual NvaRootNodesEnum RootName
        {
            get; set;
        }

        public virtual StateType NodeStateType
        {
            get; set;
        }

        public virtual bool IsBelongMap
        {
            get; set;
        }

        public virtual bool EnableForceRefresh
        {
            get; set;
        }

        #endregion ITreeNodeBase实现

        #region IBaseDal实现

        public virtual string Key
        {
            get
            {
                // Key is the node's Name, so renaming a node changes its key.
                return this.Name;
            }
        }

        public virtual string Value
        {
            get
            {
                // Value is the node's displayed Text.
                return this.Text;
            }
        }

        public virtual StateType State
        {
            get; set;
        }
        #endregion IBaseDal实现

        public virtual string FrmName
        {
             get; set;
        }

        public virtual bool ModeFlag
        {
            get; set;
        }

        public virtual bool StickyFlag
        {
            get; set;
        }

        public virtual bool IsAirportOrAirspaceUser
        {
            get; set;
        }

        public virtual bool IsAirspaceNode
        {
            get; set;
        }

        public virtual object Ext1
        {
            get; set;
        }

        public virtual object Ext2
        {
            get; set;
        }
        public virtual object Ext3
        {
            get; set;
        }
        public virtual object Ext4
        {
            get; set;
        }

        public virtual BaseResultEnt DeleteData(IBaseDal node)
        {
            // The default returns null rather than a result object, so callers get null unless a
            // subclass overrides it.
            return null;
        }

        public virtual bool Verify(out string msg)
        {
            // By default every node passes with an empty message.
            msg = "";
            return true;
        }
    }
}
