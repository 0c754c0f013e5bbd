/*
 * Models one airport road, a taxiway or an apron vehicle lane chosen by RoadType, both as data
 * sent to a server and as a composite shape drawn on the map. InitPoint builds the drawn geometry:
 * it matches the road's ordered RoadPoints to the airport's point list and joins them into one
 * multi-line. Setters for name, colours and layers copy each new value into every child shape, so
 * the drawing follows edits without a rebuild. Delete and save calls take their endpoint names
 * from the ApiName attribute on the class and go over HTTP. ModifyToSource applies an add, delete,
 * cancel or modify to the airport's RoadInfos list and the DrawCore canvas, then raises
 * ModifyEvent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using SyleNo.Common;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.Http;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using SyleNo.PlotMap.Common.Enum;
using SyleNo.PlotMap.MapModel.LayerInfo;

namespace SyleNo.PlotMap.MapModel.AirPort
{
	/// <summary>
	/// 滑行道信息
	/// </summary>
	[Serializable]
	[DescriptionAttribute("滑行道")]
	[ApiName(DefaultApiName = "RoadInfo", SaveApiName = "RoadInfo", DeleteApiName = "RoadInfo", PrimaryKey = "roadId")]
	[Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
	public class RoadInfo : MapCore.UnionShape, IBaseMapShape
	{
		/// <summary>
		/// Raised at the end of ModifyToSource with the same source, state, operation and canvas it
		/// was given. It is raised only when the source is AirPortData.
		/// </summary>
		public delegate void ModifyHandler(object source, StateType state, OperateType operate, MapCore.DrawCore dc);
		public event ModifyHandler ModifyEvent;

		/// <summary>
		/// New roads start green, unlocked, with draw order 20 and the road classification.
		/// InitShapeId then gives them a nonzero ShapeID, which the canvas uses to find and delete
		/// them later.
		/// </summary>
		public RoadInfo()
		{
			this.ShapeColor = ColorHelper.ColorToInt(Color.Green);
			this.classType = MapCore.ClassifyShapeType.SHAPE_ROAD;
			this.bLock = false; //初始化锁状态
			this.bOrder = 20;
			this.InitShapeId();
		}

		#region 属性

		/// <summary>
		/// 主键
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public string Key => RoadId?.ToString();

		/// <summary>
		/// 值
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public string Value => RoadName;

		/// <summary>
		/// 路线段唯一标识
		/// </summary>
		private int? _roadId;
		/// <summary>
		/// 路ID
		/// </summary>
		[DescriptionAttribute("路ID")]
		[Newtonsoft.Json.JsonProperty("roadId")]
		public int? RoadId
		{
			get { return _roadId; }
			set
			{
				// InitShapeId only assigns when ShapeID is still zero, and the constructor has
				// already set it. So changing RoadId later leaves the map identity unchanged.
				this._roadId = value;
				this.InitShapeId();
			}
		}

		/// <summary>
		/// 路名称
		/// </summary>
		[DescriptionAttribute("路名称")]
		[Newtonsoft.Json.JsonProperty("roadName")]
		public string RoadName
		{
			get { return this.name; }
			set
			{
				// The name is also written onto each child shape and onto every segment inside a
				// multi-line, so the labels drawn on the map show the new name at once.
				this.name = value;
				(this.ListShapes)?.ForEach((f) =>
				{
					f.name = this.name;
					if (f is MapCore.MultiLine roadLine)
					{
						roadLine.Lines?.ForEach((l) => { l.name = this.name; });
					}
				});
			}
		}

		/// <summary>
		/// 允许通过最大尺寸/允许停最大飞机尺寸
		/// </summary>
		[DescriptionAttribute("允许通过最大尺寸/允许停最大飞机尺寸")]
		[Newtonsoft.Json.JsonProperty("allowMaxsize")]
		public double AllowMaxsize { get; set; }

		/// <summary>
		/// 主滑行道标志
		/// </summary>
		[DescriptionAttribute("是否主滑行道")]
		[Newtonsoft.Json.JsonProperty("mainFlag")]
		public BoolType? MainFlag { get; set; } = BoolType.No;

		/// <summary>
		/// 道路类型，1：滑行道，2：机坪车道
		/// </summary>
		[Newtonsoft.Json.JsonProperty("roadType")]
		public RoadType RoadType { get; set; }

		/// <summary>
		/// 机场ID
		/// </summary>
		[DescriptionAttribute("机场ID")]
		[Newtonsoft.Json.JsonProperty("airportId")]
		public int? AirportId { get; set; }

		/// <summary>
		/// 文字颜色
		/// </summary>
		[DescriptionAttribute("文字颜色")]
		[Newtonsoft.Json.JsonProperty("nameColor")]
		[FieldCheck(InputType = TextInputType.Color)]
		public string NameColor
		{
			get { return ColorHelper.IntToStringColor(this.ShapeNameColor); }
			set
			{
				// A null or empty colour string falls back to silver rather than failing. The
				// chosen colour is then pushed to every child shape's label.
				if (string.IsNullOrEmpty(value))
				{
					this.ShapeNameColor = ColorHelper.ColorToInt(Color.Silver);
				}
				else
				{
					this.ShapeNameColor = ColorHelper.ColorToInt(value);
				}
				(this.ListShapes)?.ForEach((f) =>
				{
					f.UpdateNameShapeColor(this.ShapeNameColor);
				});
			}
		}

		/// <summary>
		/// 线段颜色
		/// </summary>
		[DescriptionAttribute("位置颜色")]
		[Newtonsoft.Json.JsonProperty("lineColor")]
		[FieldCheck(InputType = TextInputType.Color)]
		public string LineColor
		{
			get { return ColorHelper.IntToStringColor(this.ShapeColor); }
			set
			{
				// Same fallback as NameColor: an empty value gives silver, and the stroke colour
				// is then pushed to every child shape.
				if (string.IsNullOrEmpty(value))
				{
					this.ShapeColor = ColorHelper.ColorToInt(Color.Silver);
				}
				else
				{
					this.ShapeColor = ColorHelper.ColorToInt(value);
				}
				(this.ListShapes)?.ForEach((f) =>
				{
					f.UpdateShapeColor(this.ShapeColor);
				});
			}
		}

		/// <summary>
		/// 线段形状
		/// </summary>
		[DescriptionAttribute("线段形状(url)")]
		[Newtonsoft.Json.JsonProperty("iconUrl")]
		public string IconUrl
		{
			get { return this.Icon; }
			set
			{
				// bFresh is set only when the icon actually changes. Assigning the same URL again
				// does not force a redraw.
				if (this.Icon != value)
				{
					this.bFresh = true;
				}
				this.Icon = value;
			}
		}

		/// <summary>
		/// 位置图层
		/// </summary>
		private BaseLayer _positionLayer;
		/// <summary>
		/// 位置图层
		/// </summary>
		[DescriptionAttribute("位置图层")]
		[Newtonsoft.Json.JsonProperty("locationLayer")]
		public BaseLayer PositionLayer
		{
			get { return this._positionLayer; }
			set
			{
				this._positionLayer = value;
				// A null layer leaves the current locationLayer ID as it is. A layer whose LayerId
				// is null maps to -1, which the check below treats as no layer and so hides the
				// location shape.
				if (value != null)
				{
					this.locationLayer.LayerID = value.LayerId ?? -1;
					this.locationLayer.LayerName = value.LayerName;
				}
				(this.ListShapes)?.ForEach((f) =>
				{
					f.locationLayer.LayerID = this.locationLayer.LayerID;
					f.locationLayer.LayerName = this.locationLayer.LayerName;
				});
				// Visibility follows the ID: any ID other than -1 shows the location geometry, and
				// -1 hides it.
				var flg = (this.locationLayer?.LayerID ?? -1) != -1;
				this.UpdateLocationShow(flg);
			}
		}

		/// <summary>
		/// 位置图层名称
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public virtual string PositionLayerName
		{
			get { return this.PositionLayer?.LayerName ?? ""; }
		}

		/// <summary>
		/// 文字图层
		/// </summary>
		private BaseLayer _labelLayer;
		/// <summary>
		/// 文字图层
		/// </summary>
		[DescriptionAttribute("文字图层")]
		[Newtonsoft.Json.JsonProperty("nameLayer")]
		public BaseLayer LabelLayer
		{
			get { return this._labelLayer; }
			set
			{
				this._labelLayer = value;
				// Mirrors PositionLayer, but for the name layer. An ID of -1 hides the labels.
				if (value != null)
				{
					this.nameLayer.LayerID = value.LayerId ?? -1;
					this.nameLayer.LayerName = value.LayerName;
				}
				(this.ListShapes)?.ForEach((f) =>
				{
					f.nameLayer.LayerID = this.nameLayer.LayerID;
					f.nameLayer.LayerName = this.nameLayer.LayerName;
				});
				var flg = (this.nameLayer?.LayerID ?? -1) != -1;
				this.UpdateNameShow(flg);
			}
		}

		/// <summary>
		/// 文字图层名称
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public virtual string LabelLayerName
		{
			get { return this.LabelLayer?.LayerName ?? ""; }
		}

		/// <summary>
		/// 修改状态
		/// </summary>
		[DescriptionAttribute("修改状态")]
		[Newtonsoft.Json.JsonIgnore]
		public StateType State { get; set; } = StateType.Normal;

		/// <summary>
		/// 路点信息
		/// </summary>
		private List<RoadPoint> _roadPoints;
		/// <summary>
		/// 路点信息
		/// </summary>
		[DescriptionAttribute("路点信息")]
		[Newtonsoft.Json.JsonProperty("roadPoint")]
		public List<RoadPoint> RoadPoints
		{
			get { return this._roadPoints; }
			set { this._roadPoints = value; }
		}

		#endregion

		/// <summary>
		/// 同步路点
		/// </summary>
		public void InitPoint(BaseMapData baseMapData, IEnumerable<BasePointInfo> pointInfos, string name, int color, int nameColor)
		{
			// Rebuilds ListShapes from scratch, so calling it again replaces the old geometry
			// instead of adding more. pointInfos must already hold the airport's current points,
			// because road points are matched to them only by PointId.
			int i = 0;

			(this.ListShapes)?.Clear();
			//定义滑行道节点
			var roadPoints = new List<PointInfo>();
			// Road points marked for delete are skipped. The rest are taken in SeqNo order, which
			// sets the order of vertices along the line.
			if (this.RoadPoints?.Where(w => w.State != StateType.Delete).Any() == true)
			{
				//和已有点通过GPS或ID同步
				this.RoadPoints.Where(w => w.State != StateType.Delete).OrderBy(o => o.SeqNo).ToList().ForEach((f) =>
				{
					//通过ID获取或者通过XY获取
					var ptInfo = pointInfos.Where(w => w.State != StateType.Delete && f.Point != null && w.PointId == f.Point.PointId).FirstOrDefault();
					// A road point whose PointId has no live match gets its Point cleared and is
					// left out of the chain. The line then joins its neighbours directly.
					if (ptInfo != null)
					{
						f.Point = ptInfo as PointInfo;
						roadPoints.Add(f.Point);
					}
					else
					{
						//未获取到，则给定空点
						f.Point = null;
					}
				});
			}

			// Segments join consecutive resolved points, so 4 points give 3 BaseLines. With only
			// one point, a multi-line with no segments is still added.
			if (roadPoints.Count > 0)
			{
				var multiLine = new MapCore.MultiLine();
				multiLine.name = name;
				multiLine.bLock = this.bLock;
				if (roadPoints != null && roadPoints.Count > 1)
				{
					for (i = 0; i < (roadPoints.Count - 1); i++)
					{
						var line = new MapCore.BaseLine(roadPoints[i], roadPoints[i + 1]);
						line.name = name;
						line.bLock = this.bLock;
						line.UpdateShapeColor(color);
						line.UpdateNameShapeColor(nameColor);
						multiLine.Lines.Add(line);
					}
				}
				this.ListShapes.Add(multiLine);
			}
			// Visibility comes from whether the map data contains the road's layers, not from the
			// layer IDs alone.
			this.UpdateLocationShow(baseMapData.IsContainLayer(this.locationLayer));
			this.UpdateNameShow(baseMapData.IsContainLayer(this.nameLayer));
		}

		/// <summary>
		/// Asks each child shape for its closest point to pt and keeps the candidate with the
		/// smallest distance. The result is null when no child gives a candidate. The base lookup
		/// is used only when there are no child shapes at all.
		/// </summary>
		public override MapCore.BasePoint GetApproach(MapCore.BasePoint pt)
		{
			MapCore.BasePoint point = null;
			var minDis = Double.MaxValue;
			if (this.ListShapes?.Count > 0)
			{
				foreach (var shape in this.ListShapes)
				{
					var pt1 = shape.GetApproach(pt);
					if (pt1 != null)
					{
						var dis = CoordinateHelper.GetDistance(pt1.X, pt1.Y, pt.X, pt.Y);
						if (minDis > dis)
						{
							point = pt1;
							minDis = dis;
						}
					}
				}
				return point;
			}
			else
			{
				return base.GetApproach(pt);
			}
		}

		/// <summary>
		/// 获取所属点或路线
		/// </summary>
		/// <returns></returns>
		public object GetPointOrRoadInfo()
		{
			return this;
		}


		/// <summary>
		/// RemovePointInfo
		/// </summary>
		public static List<RoadInfo> FiterPoint(AirPortData airPortData, IEnumerable<RoadInfo> existsRoads)
		{
			var roadInfos = new List<RoadInfo>();
			roadInfos.AddRange(existsRoads.ToList());
			return roadInfos;
		}

		/// <summary>
		/// 初始化ShapeID
		/// </summary>
		public void InitShapeId()
		{
			// Zero means unassigned. Once set, the ID is never replaced, so deleting from and
			// re-adding to the canvas by ShapeID stays consistent.
			if (this.ShapeID == 0)
			{
				this.ShapeID = this.GetHashCode();
			}
		}

		/// <summary>
		/// 获取中心点
		/// </summary>
		/// <returns></returns>
		public override MapCore.BasePoint GetCenter()
		{
			// Uses the middle road point by index: 5 points give index 2, and 4 points also give
			// index 2. With exactly 2 points whose Points are both set, it returns their midpoint
			// instead. The result can be null when the chosen road point has no Point.
			if (this.RoadPoints?.Count > 0)
			{
				var middleIndex = RoadPoints.Count / 2;
				if (RoadPoints.Count == 2)
				{
					if (RoadPoints[0].Point != null && RoadPoints[1].Point != null)
					{
						var x = (RoadPoints[0].Point.X + RoadPoints[1].Point.X) / 2;
						var y = (RoadPoints[0].Point.Y + RoadPoints[1].Point.Y) / 2;
						return new MapCore.BasePoint(x, y);
					}
				}
				return RoadPoints[middleIndex].Point;
			}
			return null;
		}

		/// <summary>
		/// 删除接口
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public BaseResultEnt DeleteData(IBaseDal obj)
		{
			BaseResultEnt result = new BaseResultEnt();
			try
			{
				result = new BaseResultEnt();
				// The attribute is read from the type of obj, not from this instance. The key is
				// placed in the JSON unquoted, so PrimaryKey "roadId" with Key "12" gives
				// {"roadId":12}.
				var attributes = obj.GetType().GetCustomAttributes(typeof(ApiNameAttribute), true);
				if (attributes.Length != 0)
				{
					var apiNameAttribute = attributes[0] as ApiNameAttribute;
					var json = "{\"" + apiNameAttribute.PrimaryKey + "\":" + obj.Key + "}";
					result.ResultFlg = HttpResponse<IBaseDal>.Delete(ApiNameHelper.GetDeleteApiName(apiNameAttribute.DeleteApiName), json, out var msg);
					result.ResultMsg = msg;
				}
				else
				{
					result.ResultMsg = "没有设置主键!";
				}
			}
			catch (Exception ex)
			{
				result.ResultFlg = false;
				result.ResultMsg = ex.Message;
			}
			return result;
		}

		/// <summary>
		/// Only road points with exactly two wait points are checked. The check fails when both
		/// ContactRoadIds are set and equal, and it stops at the first such point. The result is
		/// true exactly when no message was produced.
		/// </summary>
		public virtual bool Verify(out string msg)
		{
			msg = "";
			if (this.RoadPoints?.Count > 0)
			{
				foreach (var item in this.RoadPoints)
				{
					if (item.RoadWaitPoints?.Count == 2)
					{
						if (item.RoadWaitPoints[0].ContactRoadId != null && item.RoadWaitPoints[1].ContactRoadId != null && item.RoadWaitPoints[0].ContactRoadId == item.RoadWaitPoints[1].ContactRoadId)
						{
							msg = string.Format("路点[{0}]:关联滑行道1和关联滑行道2不能重复!", item.Point?.PointName);
							break;
						}
					}
				}
			}
			if (!string.IsNullOrWhiteSpace(msg))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// 查询路线
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="param"></param>
		/// <returns></returns>
		public BaseResultEnt GetDataList<T>(IBaseDal param)
		{
			BaseResultEnt rst = new BaseResultEnt() { ResultFlg = false };
			// ResultFlg becomes true for any AirPortData. The tree node key, compared
			// case-insensitively with the class names, picks which roads go into ResultList.
			// CarRoute nodes get BusWay roads, RoadInfo nodes get all the others, and any other
			// key leaves ResultList unset. The Where query is deferred, so it reads RoadInfos at
			// the time it is enumerated.
			if (param is MapParamsDal mapPara && param != null)
			{
				if (mapPara.MapData is AirPortData airPortData)
				{
					rst.ResultFlg = true;
					if (mapPara.TreeNode.Key.ToUpper() == nameof(RoadInfo).ToUpper())
					{
						rst.ResultList = airPortData.RoadInfos.Where(w => w.RoadType != RoadType.BusWay);
					}
					else if (mapPara.TreeNode.Key.ToUpper() == nameof(CarRoute).ToUpper())
					{
						rst.ResultList = airPortData.RoadInfos.Where(w => w.RoadType == RoadType.BusWay);
					}
				}
			}
			return rst;
		}

		/// <summary>
		/// 复制
		/// </summary>
		/// <returns></returns>
		public virtual object Clone()
		{
			try
			{
				// MemberwiseClone copies the fields shallowly. Layers and road points are then
				// replaced with copies, so editing the clone's lists does not change the
				// original's. Layers are assigned through their setters, so their IDs and
				// visibility are applied to the clone.
				var clone = (RoadInfo)MemberwiseClone();
				Copy(clone);
				clone.PositionLayer = this.PositionLayer?.Clone<BaseLayer>();
				clone.LabelLayer = this.LabelLayer?.Clone<BaseLayer>();
				
				var cloneRoadPoints = new List<RoadPoint>();
				if (this.RoadPoints?.Count > 0)
				{
					this.RoadPoints.ForEach((f) =>
					{
						// A null entry stays null in the cloned list, so the clone keeps the same
						// count and order.
						cloneRoadPoints.Add(f?.Clone<RoadPoint>());
					});
				}
				clone.RoadPoints = cloneRoadPoints;
				return clone;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		public RoadInfo Add(IBaseDal mapData, RoadType roadType = RoadType.SlideWay)
		{
			if (mapData is AirPortData airPortData)
			{
				// The new road is not yet in any list. State Add lets a later Cancel remove it
				// fully. AirportId falls back to -1 when the airport has no ID. Null is returned
				// for any other IBaseDal.
				var roadInfo = new RoadInfo() { AirportId = airPortData.AirportId ?? -1, RoadName = "NewRoad", State = StateType.Add, RoadType = roadType, RoadPoints = new List<RoadPoint>() };
				airPortData.SetDeafaultLayerInfo(roadInfo);
				return roadInfo;
			}
			return null;
		}

		public BaseResultEnt GetData<T>(string key)
		{
			throw new NotSupportedException();
		}

		public BaseResultEnt SaveList<T>(IEnumerable<T> list)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// 批量删除
		/// </summary>
		/// <returns></returns>
		public BaseResultEnt DeleteList(List<IBaseDal> objs)
		{
			// The ApiName attribute is read only from the first object's type. Keys that fail to
			// parse or parse to 0 are dropped. For example, keys "3", "x", "0" and "7" send
			// {"datas":[3,7]}.
			BaseResultEnt rst = new BaseResultEnt();
			List<int> keys = new List<int>();
			try
			{
				if (objs?.Count > 0)
				{
					var attributes = objs[0].GetType().GetCustomAttributes(typeof(ApiNameAttribute), true);
					if (attributes.Length != 0)
					{
						foreach (var o in objs)
						{
							int.TryParse(o.Key, out var key);
							if (key != 0)
							{
								keys.Add(key);
							}
						}
						var apiNameAttribute = attributes[0] as ApiNameAttribute;
						//键值转字符串
						var datas = new
						{
							datas = keys
						};
						var json = Newtonsoft.Json.JsonConvert.SerializeObject(datas);
						//调用删除接口
						rst.ResultFlg = HttpResponse<IBaseDal>.Delete(ApiNameHelper.GetDeleteApiName(apiNameAttribute.DeleteApiName), json, out var msg);
						rst.ResultMsg = msg;
					}
					else 
					{
						rst.ResultMsg = "没有设置主键!";
					}
				}
				else
				{
					rst.ResultMsg = "没有需要删除的数据!";
				}
			}
			catch (Exception ex)
			{
				rst.ResultFlg = false;
				rst.ResultMsg = ex.Message;
			}
			return rst;
		}

		/// <summary>
		/// 保存单条数据
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		public BaseResultEnt SaveData<T>(T data)
		{
			// Verify runs before any request. If it fails, its message comes back in a result
			// whose ResultFlg was not set. The save endpoint falls back to DefaultApiName when
			// SaveApiName is null, and the instance itself is serialized and sent.
			var result = new BaseResultEnt();
			var attributes = this.GetType().GetCustomAttributes(typeof(ApiNameAttribute), true);
			if (attributes.Length != 0)
			{
				var apiNameAttribute = attributes[0] as ApiNameAttribute;
				if (this.Verify(out var msg))
				{
					return HttpResponse<RoadInfo>.Update(ApiNameHelper.GetSaveApiName(apiNameAttribute.SaveApiName ?? apiNameAttribute.DefaultApiName), this);
				}
				else
				{
					result.ResultMsg = msg;
				}
			}
			else
			{
				result.ResultMsg = "没有配置服务接口!";
			}
			return result;
		}

		/// <summary>
		/// 保存model到图上
		/// </summary>
		public void ModifyToSource<T>(T source, StateType state, OperateType operate, MapCore.DrawCore dc)
		{
			// Add, Modify and a Cancel of an existing road all rebuild the geometry the same way.
			// Each removes the old drawing by ShapeID, calls InitPoint against the airport's
			// current points, re-appends the shape and selects it. Deleting first keeps the canvas
			// from holding two copies of the road.
			if (source != null && source is AirPortData)
			{
				var airportData = source as AirPortData;
				// The road is looked up by Key before the list changes.
				var roadInfo = airportData.RoadInfos.Where(w => w.Key == this.Key).FirstOrDefault();

				if (operate == OperateType.Add)
				{
					airportData.RoadInfos.Add(this);
					this.InitPoint(airportData, airportData.PointInfos, this.RoadName, this.ShapeColor, this.ShapeNameColor);
					dc.AppendShape(new List<MapCore.BaseShape>() { this }); //添加时追加显示
					this.UpdateSelect(true);//设置选中状态
					this.UpdateShapeSelect(true);
				}
				else if (operate == OperateType.Delete)
				{
					airportData.RoadInfos.Remove(this);
					dc.DeleteShape(this.ShapeID); //先从地图上删除
				}
				else if (operate == OperateType.Cancel)
				{
					// A cancelled road that was never saved (state Add) is removed from both the
					// list and the canvas. Any other cancel redraws the road from the data it
					// holds now.
					if (state == StateType.Add)
					{
						airportData.RoadInfos.Remove(this);
						dc.DeleteShape(this.ShapeID);
					}
					else
					{
						dc.DeleteShape(this.ShapeID); //先从地图上删除
						this.InitPoint(airportData, airportData.PointInfos, this.RoadName, this.ShapeColor, this.ShapeNameColor);
						dc.AppendShape(new List<MapCore.BaseShape>() { this }); //添加时追加显示
						this.UpdateSelect(true);//设置选中状态
						this.UpdateShapeSelect(true);
					}
				}
				else if (operate == OperateType.Modify)
				{
					dc.DeleteShape(this.ShapeID); //先从地图上删除
					this.InitPoint(airportData, airportData.PointInfos, this.RoadName, this.ShapeColor, this.ShapeNameColor);
					dc.AppendShape(new List<MapCore.BaseShape>() { this }); //添加时追加显示
					this.UpdateSelect(true);//设置选中状态
					this.UpdateShapeSelect(true);
				}
				ModifyEvent?.Invoke(source, state, operate, dc);
			}
		}
	}
}
