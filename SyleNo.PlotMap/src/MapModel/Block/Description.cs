/*
 * Represents a map sign (标牌) attached to an overlay. It is a TagPad whose ColorString pads,
 * colors, blink flag, border and opacity are exposed as opt-in JSON properties, and
 * DescriptionResolv converts the pad list to and from DescriptionResolving items. Colors are
 * stored as int values in base fields; the Modify methods convert System.Drawing colors and push
 * the manual color down to pads that have no color of their own. Mouse clicks are handled on a
 * background task, so a left click can be held for up to 300 ms and dropped if a button-2 click or
 * a Move arrives first. Clone deep-copies the pad list.
 */
using MapCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.Model;
using SyleNo.PlotMap.MapModel.Block.BaseOver;

namespace SyleNo.PlotMap.MapModel.Block
{
    /// <summary>
    /// 标牌
    /// </summary>
    [Serializable]
    [Description("标牌")]
    [JsonObject(MemberSerialization.OptIn)]
    public class Description : TagPad, IShape, ICloneable
    {
        /// <summary>
        /// 标牌尾部线长度
        /// </summary>
        public const float _leng = 100f;
        /// <summary>
        /// 标牌尾部线角度
        /// </summary>
        public const float _angle = 45;

        public static Color DefaultMunualColor = Color.Black;
        public static Color DefaultBlinkStartColor = Color.Yellow;
        public static Color DefaultBlinkEndColor = Color.Red;
        public static Color DefaultBordColor = Color.Black;

        private OverLay _over;

        /// <summary>
        /// Set in MouseButton and read on a task thread in DealMouseButton, hence volatile. It is
        /// true when the last click was button 2, which cancels a left-click event that is still
        /// pending.
        /// </summary>
        private volatile bool doubleClick = false;

        /// <summary>
        /// Cleared at the start of each click and set by Move. A left click still waiting in
        /// DealMouseButton is dropped if the sign moved during the wait.
        /// </summary>
        private volatile bool isMove = false;

        /// <summary>
        /// Milliseconds a left click waits for a following button-2 click before its event is
        /// raised.
        /// </summary>
        private const int _waitSleep = 300;

        /// <summary>
        /// 标牌鼠标点击事件委托
        /// </summary>
        public delegate bool AfterMouseClickHandle(ColorString detail, int type, int clicks);

        /// <summary>
        /// 标牌鼠标点击事件
        /// </summary>
        public event AfterMouseClickHandle AfterMouseClickEvent;
        
        /// <summary>
        /// 通知事件
        /// </summary>
        private AutoResetEvent autoResetEvent = new AutoResetEvent(false);

        public Description()
        {
            // The sign gets a ShapeID only if the base left it at 0 or -1; classType is set the
            // same way as in the other constructor.
            InitShapeId();
            classType = ClassifyShapeType.除TYPE_SECTORPAINT以外的;
        }

        /// <summary>
        /// 构建标牌元素
        /// </summary>
        /// <param name="starPoint">锚点</param>
        /// <param name="length">标牌尾部线长度</param>
        /// <param name="angle">标牌尾部线角度</param>
        /// <param name="bordColor">背景边框颜色</param>
        /// <param name="munualColor">非闪烁颜色</param>
        /// <param name="glintStartColor">闪烁开始颜色</param>
        /// <param name="glintEndColor">闪烁结束颜色</param>
        /// <param name="pads">标牌内容元素</param>
        /// <param name="rowsCount">标牌内容元素行数</param>
        /// <param name="columnCount">标牌内容元素行所占格子数</param>
        /// <param name="blink">是否闪烁</param>
        /// <param name="opacity">背景透明度</param>
        public Description(BasePoint starPoint, int munualColor, int glintStartColor, int glintEndColor, List<ColorString> pads, int rowsCount = 1, int columnCount = 5, int bordColor = 0,bool blink = false, double length = _leng, double angle = _angle,int opacity = 1)
            : base(starPoint, length, angle, bordColor, munualColor, glintStartColor, glintEndColor, rowsCount, columnCount, blink, opacity,pads)
        {
            // ShapeID is assigned after the base constructor has run, so a non-zero id already set
            // by the base is kept.
            InitShapeId();
            classType = ClassifyShapeType.除TYPE_SECTORPAINT以外的;
        }

        /// <summary>
        /// 障碍物
        /// </summary>
        [Description("障碍物")]
        [JsonProperty("Over")]
        public OverLay Over
        {
            get 
            {
                return _over;
            }

            set 
            {
                _over = value;
                // Setting Over also records the overlay in BelongShapeImage, so both hold the same
                // object when it is set through this property.
                BelongShapeImage = value;
            }
        }

        /// <summary>
        /// 标牌数据
        /// </summary>
        [Description("标牌数据")]
        [JsonProperty("DescriptionResolv")]
        public List<BaseOver.DescriptionResolving> DescriptionResolv
        {
            get
            {
                try
                {
                    // Each ColorString pad must actually be a DescriptionResolving; otherwise Cast
                    // throws while ToList enumerates, and the catch below logs it. A null pad list
                    // returns null, not an empty list.
                    return _PadDs?.Cast<BaseOver.DescriptionResolving>().ToList();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(string.Format("标牌数据异常获取:{0}", ex.Message));
                    var source = string.Format("fullname:{0}_method:{1}", MethodBase.GetCurrentMethod().DeclaringType.FullName, MethodBase.GetCurrentMethod().Name);
                    ExceptionHelper.Intance.FailOperation(source, ex);
                }
                // Reached only after a failed cast, so callers get an empty list instead of an
                // exception.
                return new List<BaseOver.DescriptionResolving>();
            }
            set
            {
                try
                {
                    // The new list is built completely before it is assigned, so a failed cast
                    // leaves the previous _PadDs in place. A null value clears it.
                    _PadDs = value?.Cast<ColorString>().ToList();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(string.Format("标牌数据异常设置:{0}", ex.Message));
                    var source = string.Format("fullname:{0}_method:{1}", MethodBase.GetCurrentMethod().DeclaringType.FullName, MethodBase.GetCurrentMethod().Name);
                    ExceptionHelper.Intance.FailOperation(source, ex);
                }
            }
        }

        /// <summary>
        /// 非闪烁时的填充色，包括文字色彩
        /// </summary>
        [Description("正常颜色")]
        [JsonProperty("MunualColor")]
        public int MunualColor
        {
            set { _MunualColor = value; }
            get { return _MunualColor; }
        }

        /// <summary>
        /// 闪烁开始填充色彩，包括文字色彩
        /// </summary>
        [Description("闪烁开始颜色")]
        [JsonProperty("GlintStartColor")]
        public int GlintStartColor
        {
            set { _GlintStartColor = value; }
            get { return _GlintStartColor; }
        }

        /// <summary>
        /// 闪烁结束填充色彩，包括文字色彩
        /// </summary>
        [Description("闪烁结束颜色")]
        [JsonProperty("GlintEndColor")]
        public int GlintEndColor
        {
            set { _GlintEndColor = value; }
            get { return _GlintEndColor; }
        }

        /// <summary>
        /// 边框色
        /// </summary>
        [Description("边框颜色")]
        [JsonProperty("BordColor")]
        public int BordColor
        {
            set
            {
                _BordColor = value;
            }

            get { return _BordColor; }
        }

        /// <summary>
        /// true闪烁，false不闪烁
        /// </summary>
        [Description("是否闪烁")]
        [JsonProperty("IsBlink")]
        public bool IsBlink
        {
            get
            {
                return _bBlink;
            }

            set
            {
                _bBlink = value;
            }
        }

        /// <summary>
        /// 是否有边框
        /// </summary>
        [Description("是否有边框")]
        [JsonProperty("IsShowBord")]
        public bool IsShowBord
        {
            set { _bShowBord = value; }
            get { return _bShowBord; }
        }

        /// <summary>
        /// 透明度
        /// </summary>
        [Description("透明度")]
        [JsonProperty("Opacity")]
        public float Opacity
        {
            set { _Opacity = value; }
            get { return _Opacity; }
        }


        /// <summary>
        /// 修改标牌
        /// </summary>
        /// <param name="data"> json </param>
        public virtual void ModifyDescript(string data)
        {
            //1. 解析
            var desc = JsonConvert.DeserializeObject<List<SyleNo.PlotMap.MapModel.Block.BaseOver.DescriptionResolving>>(data);
            //2. 赋值
            DescriptionResolv = desc;
        }

        /// <summary>
        /// 修改标牌手动颜色
        /// </summary>
        /// <param name="color"></param>
        public virtual void ModifyManualColor(System.Drawing.Color color)
        {
            // The int form is stored first, then every pad with isSelfColor false receives the
            // same value; pads with their own color keep it. With a null pad list only the sign's
            // own color changes.
            this._MunualColor = SyleNo.Common.Common.Helper.ColorHelper.ColorToInt(color);
            _PadDs?.ForEach(f =>
            {
                if (f.isSelfColor == false)
                    f.munualColor = _MunualColor;
            });
        }

        /// <summary>
        /// 标牌跳动颜色
        /// </summary>
        /// <param name="color"></param>
        /// <param name="start">true 开始色彩</param>
        public virtual void ModifyBlinkColor(System.Drawing.Color color, bool start)
        {
            // Only the sign-level blink color changes here; unlike ModifyManualColor, the pads are
            // not touched.
            if (start)
                this._GlintStartColor = SyleNo.Common.Common.Helper.ColorHelper.ColorToInt(color);
            else
                this._GlintEndColor = SyleNo.Common.Common.Helper.ColorHelper.ColorToInt(color);
        }

        /// <summary>
        /// 鼠标点击事件处理
        /// </summary>
        /// <param name="Button">按钮索引</param>
        /// <param name="clicks">点击次数</param>
        public override void MouseButton(ColorString cs, int Button, int clicks)
        {
            // Reset before the task starts, so a Move from an earlier drag cannot suppress this
            // click.
            isMove = false;
            base.MouseButton(cs, Button, clicks);
            // Written on the calling thread before the task starts, so a left click that is
            // already waiting sees it when its wait ends.
            doubleClick = Button == 2;
            // The handling runs off the calling thread because a left click can block for up to
            // _waitSleep in DealMouseButton.
            var doubleTask = new Task(() =>
             {
                 DealMouseButton(cs, Button, clicks);
             });
            doubleTask.Start();
        }


        /// <summary>
        /// 初始化形状id
        /// </summary>
        public void InitShapeId()
        {
            // 0 and -1 are treated as unassigned, and the instance hash code then becomes the id.
            // An id that is already set is kept.
            if (ShapeID == 0 || ShapeID == -1)
                ShapeID = this.GetHashCode();
        }

        public override void Move(double distance, double direction, double scale)
        {
            base.Move(distance, direction, scale);
            // The flag is set after the base movement, so a left click still inside its wait
            // window is not reported.
            this.isMove = true;
        }

        /// <summary>
        /// 鼠标点击事件处理
        /// </summary>
        /// <param name="Button">按钮索引 1左击2或右击3中间</param>
        /// <param name="clicks">点击次数</param>
        public void DealMouseButton(ColorString cs, int Button, int clicks)
        {
            // With no subscribers nothing waits or signals, so a left click returns at once.
            if (AfterMouseClickEvent != null)
            {
                if (Button == 1)
                {
                    // Blocks for up to 300 ms, or until a button-2 click calls Set. Example: a
                    // left click followed by button 2 after 100 ms; Set wakes this wait,
                    // doubleClick is true, and only the button-2 event is raised.
                    autoResetEvent.WaitOne(_waitSleep);
                    if (doubleClick == true || isMove == true)
                        return;
                }
                else if (Button == 2)
                {
                    // An AutoResetEvent with no waiter stays signalled, so the next left click's
                    // wait then returns immediately instead of after 300 ms.
                    autoResetEvent.Set();
                }
                // Button 1 reaches this line only when neither flag was set. Button 2 and every
                // other value reach it without waiting.
                AfterMouseClickEvent(cs,Button, clicks);
            }
        }

        /// <summary>
        /// clone 函数
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // MemberwiseClone shares the pad list and the event delegates with the original; Copy
            // is then applied to the new item.
            var item = (Description)this.MemberwiseClone();
            this.Copy(item);
            //clone 引用 属性
            List<DescriptionResolving> cloneDescriptionResolvings = new List<DescriptionResolving>();
            // The copy's pad list is replaced by item-by-item clones, so editing the copy's pads
            // leaves this sign unchanged. Null entries stay null, and a null or empty list gives
            // the copy an empty list.
            if(DescriptionResolv?.Count>0)
            {
                DescriptionResolv.ForEach(f=> {
                    cloneDescriptionResolvings.Add(f is null ? null : f.Clone());
                });
            }
            item.DescriptionResolv = cloneDescriptionResolvings;
            return item;
        }
    }
}
