/*
 * Static helpers for VpTreeNode trees. Factory overloads copy either a name and text or the fields
 * of an ITreeNodeBase or NvaTreeNodeBase record into a new node, together with the right type,
 * root enum and caller object. A lookup walks up the parent chain to the nearest node that can
 * load children. For NvaTreeNodeBase records, CreateNodeData turns the NodeData text into an
 * object, whereas the ITreeNodeBase overload copies NodeData unchanged.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using SyleNo.Common.Common;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using SyleNo.Common.Model.NvaTree;
using SyleNo.MyControl.Controls;

namespace SyleNo.MyControl.Common.Helper
{
    public static class VpTreeViewHelper
    {
        /// <summary>
        /// Walks up through VpTreeNode parents and returns the first node with CanLoadChild set. If
        /// none is found, it returns the topmost node reached: the root, or the last node before a
        /// parent that is not a VpTreeNode.
        /// </summary>
        public static VpTreeNode GetCanLoadChildNode(VpTreeNode node)
        {
            if (node.CanLoadChild)
            {
                return node;
            }
            if (node.Parent == null)
            {
                return node;
            }
            var pNode = node.Parent as VpTreeNode;
            if (pNode == null)
            {
                return node;
            }
            return GetCanLoadChildNode(pNode);
        }
        /// <summary>
        /// Tag and NodeData both receive obj; RightType and RootName are not set by this overload.
        /// </summary>
        public static VpTreeNode CreateNode(string name, string text, bool canDoubleClick = false, object obj = null, int order = 100)
        {
            return new VpTreeNode()
            {
                Name = name,
                Text = text,
                Order = order,
                UseDoubleClick = canDoubleClick,
                Tag = obj,
                NodeData = obj
            };
        }
        public static VpTreeNode CreateNode(string name, string text, NvaNodeRightType rightType, NvaRootNodesEnum rootNodesEnum, bool canDoubleClick = false, object obj = null, int order = 100)
        {
            return new VpTreeNode()
            {
                Name = name,
                Text = text,
                UseDoubleClick = canDoubleClick,
                Tag = obj,
                RightType = rightType,
                Order = order,
                RootName = rootNodesEnum,
                NodeData = obj,
            };
        }
        /// <summary>
        /// Text comes from data.Value, the caller's obj goes only to Tag, and NodeData is copied
        /// from the record as is.
        /// </summary>
        public static VpTreeNode CreateNode(ITreeNodeBase data, NvaNodeRightType rightType, NvaRootNodesEnum rootNodesEnum, bool canDoubleClick = false, object obj = null)
        {
            return new VpTreeNode()
            {
                Name = data.Name,
                CanDelete = data.CanDelete,
                CanLoadWinform = data.CanLoadWinform,
                IsAirspaceNode = data.IsAirspaceNode,
                IsAirportOrAirspaceUser = data.IsAirportOrAirspaceUser,
                Text = data.Value,
                FrmName = data.FrmName,
                UseDoubleClick = canDoubleClick,
                Tag = obj,
                Order = data.Order,
                RightType = rightType,
                RootName = rootNodesEnum,
                NodeData = data.NodeData,
                IsBelongMap = data.IsBelongMap,
                CanLoadChild = data.CanLoadChild,
                EnableForceRefresh = data.EnableForceRefresh,
                ModeFlag=data.ModeFlag,
                StickyFlag=data.StickyFlag,
                Ext1=data.Ext1,
                Ext2 = data.Ext2,
                Ext3 = data.Ext3,
                Ext4 = data.Ext4,
                
            };
        }
        /// <summary>
        /// Differs from the ITreeNodeBase overload only in NodeData, which CreateNodeData builds
        /// from the record's NodeData text, so an empty or unresolvable value leaves it null.
        /// </summary>
        public static VpTreeNode CreateNode(NvaTreeNodeBase data, NvaNodeRightType rightType, NvaRootNodesEnum rootNodesEnum, bool canDoubleClick = false, object obj = null)
        {
            return new VpTreeNode()
            {
                Name = data.Name,
                CanDelete = data.CanDelete,
                CanLoadWinform = data.CanLoadWinform,
                IsAirspaceNode = data.IsAirspaceNode,
                IsAirportOrAirspaceUser = data.IsAirportOrAirspaceUser,
                Text = data.Value,
                FrmName = data.FrmName,
                UseDoubleClick = canDoubleClick,
                Tag = obj,
                Order = data.Order,
                RightType = rightType,
                RootName = rootNodesEnum,
              NodeData = CreateNodeData(data.NodeData),
                IsBelongMap = data.IsBelongMap,
                CanLoadChild = data.CanLoadChild,
                EnableForceRefresh = data.EnableForceRefresh,
                ModeFlag = data.ModeFlag,
                StickyFlag = data.StickyFlag,
                Ext1 = data.Ext1,
                Ext2=data.Ext2,
                Ext3 = data.Ext3,
                Ext4 = data.Ext4
            };
        }
        public static VpTreeNode FindChildNode(VpTreeNode parenNode, IBaseDal baseDal, bool searchAll = false)
        {
            if (parenNode?.Nodes.Count > 0)
            {
                foreach (VpTreeNode node in parenNode.Nodes)
                {
                    if (node.NodeData.Equals(baseDal))
                    {

                    }
                }
            }
            return null;
        }
        /// <summary>
        /// The text is split on '|' into an assembly name and a type name, e.g. "A|B.C", and the
        /// type is created with its parameterless constructor. Fewer than two parts, a failed load
        /// or a missing constructor all yield null through the catch.
        /// </summary>
        public static object CreateNodeData(object nodeData)
        {
            try
            {
                // nodeData + "" turns null into an empty string, so both null and empty return
                // null before any split.
                if (string.IsNullOrEmpty(nodeData+""))
                {
                    return null;
                }
                string[] str = nodeData.ToString().Split('|');
                

                return Assembly.Load( str[0]).CreateInstance(str[1]);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
