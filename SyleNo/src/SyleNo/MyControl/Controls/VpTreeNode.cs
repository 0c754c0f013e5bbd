using System;
using System.Collections.Generic;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using SyleNo.MyControl.Common.Models;

namespace SyleNo.MyControl.Controls
{
    /// <summary>
    /// 导航树节点；作为IBaseDal时用作查询参数（Key、Value、State），自身不读写数据
    /// </summary>
    public class VpTreeNode : TreeNodeBase, IBaseDal
    {
        public virtual BaseResultEnt GetDataList<T>(IBaseDal param)
        {
            throw new NotImplementedException();
        }

        public virtual BaseResultEnt GetData<T>(string key)
        {
            throw new NotImplementedException();
        }

        public virtual BaseResultEnt SaveData<T>(T data)
        {
            throw new NotImplementedException();
        }

        public virtual BaseResultEnt SaveList<T>(IEnumerable<T> list)
        {
            throw new NotImplementedException();
        }

        public virtual BaseResultEnt DeleteList(List<IBaseDal> objs)
        {
            throw new NotImplementedException();
        }
    }
}
