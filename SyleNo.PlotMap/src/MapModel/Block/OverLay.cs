/*
 * Represents a map shape image that carries an optional Description label, Notices and
 * InteractiveMessage, and keeps them in step with its own position. Setting PositionX or
 * PositionY, or calling MovePosition, copies the current X and Y into the label's start point;
 * MovePosition also shifts the notice, and a following message, by the same offset. ShapeID is
 * filled from GetHashCode the first time it is found to be zero, both during construction and
 * whenever Id is assigned. Clone makes a memberwise copy and then replaces the label, notice and
 * message with their own clones.
 */
using MapCore;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using SyleNo.PlotMap.Common.Enum;
using SyleNo.PlotMap.MapModel.Block.BaseOver;

namespace SyleNo.PlotMap.MapModel.Block
{
    [Serializable]
    [Description("障碍物")]
    public class OverLay : ShapeImage, IBaseDal, IShape, ICloneable
    {
        public virtual StateType State { get; set; } = StateType.Add;
        public OverLay(string path, double x, double y, double rotate) : base(path, x, y, rotate)
        {
            InitShapeId();
            bOrder = 100;
            this.classType = ClassifyShapeType.Default;
        }
        /// <summary>
        /// Chains to the four-argument constructor first so ShapeID and the ordering are set before
        /// the label is attached; the label's start point is not aligned here and only follows the
        /// shape after a position change.
        /// </summary>
        public OverLay(string path, double x, double y, double rotate, Description description) : this(path, x, y, rotate)
        {
            this.DescriptionData = description;
        }

        [Description("类型")]
        [JsonIgnore]
        public virtual OverType OverLayType { get; }

        [Description("PositionX")]
        public double PositionX
        {
            get { return X; }
            // Moves only the label's start point; unlike MovePosition it neither sets _isNewCal
            // nor shifts the notice or message.
            set { X = value; LoadDesprictPostion(); }
        }

        [Description("PositionY")]
        public double PositionY
        {
            get { return Y; }
            set { Y = value; LoadDesprictPostion(); }
        }

        [Description("Guid")]
        public virtual Guid Guid { get; set; }

        private int? _id;
        [Description("Id")]
        public virtual int? Id
        {
            get { return _id; }
            // InitShapeId only writes ShapeID while it is still zero, so assigning a new Id later
            // does not change an existing ShapeID.
            set { _id = value; InitShapeId(); }
        }

        [Description("Name")]
        public virtual string Name
        {
            get { return this.name; }
            set { name = value; }
        }

        [Description("是否显示")]
        public bool IsVisible
        {
            get { return this.bShow; }
            set { this.bShow = value; }
        }

        /// <summary>
        /// 标牌
        /// </summary>
        private Description _descriptionData;
        [Description("标牌")]
        public virtual Description DescriptionData
        {
            get
            {
                return _descriptionData;
            }
            set
            {
                _descriptionData = value;
                // includeTag always holds the same reference as the label, so replacing the label,
                // or clearing it with null, updates both.
                this.includeTag = value;
            }
        }

        [Description("提示信息")]
        public virtual Notices Notice { get; set; }

        [Description("用户交互信息")]
        public virtual InteractiveMessage Message { get; set; }

        [Description("是否闪烁")]
        public bool IsBlink
        {
            // The cast to object forces a reference null check that ignores any overloaded == on
            // Description; with no label the result is false.
            get { return (object)DescriptionData != null && DescriptionData.IsBlink; }
        }

        private bool _isPermission = true;
        [Description("是否有权限")]
        public bool IsPermission
        {
            get { return _isPermission; }
            set { _isPermission = value; }
        }

        /// <summary>
        /// Key is null whenever Id is null.
        /// </summary>
        [JsonIgnore]
        public virtual string Key => Id?.ToString();

        [JsonIgnore]
        public virtual string Value => name;

        public void LoadDesprictPostion()
        {
            if((object)this.DescriptionData!=null)
            {
                DescriptionData._StarPoint = new BasePoint(X, Y);
            }
        }
        public void MovePosition(double x, double y, double angle)
        {
            // Offsets are taken before X and Y are overwritten; moving from (10, 20) to (15, 18)
            // gives (+5, -2), which is added to the notice's link point.
            var changeX = x - X;
            var changeY = y - Y;

            X = x;
            Y = y;
            this.RotateAngle = angle;
            if ((object)this.DescriptionData != null)
            {
                // The label gets the absolute new position and is flagged with _isNewCal, whereas
                // the notice and message are shifted relative to where they were.
                DescriptionData._StarPoint = new BasePoint(X, Y);
                DescriptionData._isNewCal = true;
            }

            if((object)Notice!=null)
            {
                Notice.LinkX += changeX;
                Notice.LinkY += changeY;
            }
            if((object)Message!=null)
            {
                // A message follows the shape only when IsFlowOver is true; otherwise its link
                // point stays where it was.
                if(Message.IsFlowOver)
                {
                    Message.LinkX += changeX;
                    Message.LinkY += changeY;
                }

            }
        }

        /// <summary>
        /// 设置当前的标牌闪烁
        /// </summary>
        /// <param name="flag"></param>
        public void SetDescripteBlink(bool flag)
        {
            if ((object)this.DescriptionData != null)
                DescriptionData.IsBlink = flag;
        }

        /// <summary>
        /// 设置当前的标签是否显示
        /// </summary>
        /// <param name="flag"></param>
        public void SetDescripteShow(bool flag)
        {
            if ((object)this.DescriptionData != null)
                DescriptionData.bShow = flag;
        }

        public void InitShapeId()
        {
            // A nonzero ShapeID is kept as it is, so calling this repeatedly is harmless.
            if (this.ShapeID == 0)
            {
                this.ShapeID = this.GetHashCode();
            }
        }
        //设置图形是否显示
        public void SetShowPosion(bool flag)
        {
            this.bShow = flag;
        }
        //设置标识是否显示
        public void SetShowLabel(bool flag)
        {
           
        }

        public BaseResultEnt DeleteData(IBaseDal node)
        {
            throw new NotImplementedException();
        }

        public BaseResultEnt GetData<T>(string key)
        {
            throw new NotImplementedException();
        }

        public BaseResultEnt GetDataList<T>(IBaseDal data)
        {
            throw new NotImplementedException();
        }

        public BaseResultEnt DeleteList(System.Collections.Generic.List<IBaseDal> objs)
        {
            throw new NotImplementedException();
        }

        public BaseResultEnt SaveData<T>(T data)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 数据有效校验
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool Verify(out string msg)
        {
            // The base check always passes with an empty message; subclasses override this to add
            // their own rules.
            msg = "";
            return true;
        }

        public BaseResultEnt SaveList<T>(System.Collections.Generic.IEnumerable<T> list)
        {
            throw new NotImplementedException();
        }

        public virtual object Clone()
        {
            // A memberwise copy shares every reference with the original, including ShapeID's
            // value.
            var res = (OverLay)base.MemberwiseClone();
            // Assigning through the DescriptionData setter also points the copy's includeTag at
            // the cloned label instead of the original's.
            res.DescriptionData = this.DescriptionData?.Clone<Description>();
            res.Notice = Notice?.Clone<Notices>();
            res.Message = Message?.Clone();
            return res;
        }

    }
}
