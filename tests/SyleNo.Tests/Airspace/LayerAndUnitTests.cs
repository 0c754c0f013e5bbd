/*
 * Checks that layer switches, the layer catalogue tree, units of measurement, macro commands and
 * alert modes round-trip through the model classes, and that reads fail softly when the server is
 * down or an API is unset. AirSpaceDataTests.Load supplies the airspace map. Each test that
 * changes shared server data puts it back before it ends, turning layers on again, resetting the
 * unit choice and restoring the macro group, so that later tests in the MapServer collection see
 * the original data.
 */
using System.Collections.Generic;
using System.Linq;
using SyleNo.Common;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Model;
using SyleNo.PlotMap.MapModel.AirSpace;
using SyleNo.PlotMap.MapModel.LayerInfo;
using SyleNo.Tests.Http;
using Xunit;

namespace SyleNo.Tests.Airspace
{
    /// <summary>
    /// Layer switches, the layer catalogue, units of measurement and macro commands, against the
    /// stand-in map data server.
    /// </summary>
    [Collection("MapServer")]
    public class LayerAndUnitTests
    {
        [Fact]
        public void LayerSwitchesAreSavedAndReadBack()
        {
            AirSpaceData map = AirSpaceDataTests.Load();
            map.LayerInfos.Single(s => s.LayerId == 12).IsDispaly = false;
            Assert.True(map.SaveLayersSwitch().ResultFlg);
            Assert.Equal("11,13,14", ((SwichLayersInfo)new SwichLayersInfo().GetData(2, 1).ResultData).Layers);
            Assert.False(map.GetMapDefine().ListShapes.OfType<AirSpaceLineInfo>().Single(s => s.AirspaceLineId == 1).bShow);

            // All layers are switched back on and saved, leaving "11,12,13,14" for the tests that
            // follow.
            map.LayerInfos.ForEach(f => f.IsDispaly = true);
            Assert.True(map.SaveLayersSwitch().ResultFlg);
            Assert.Equal("11,12,13,14", ((SwichLayersInfo)new SwichLayersInfo().GetData(2, 1).ResultData).Layers);

            var menu = new SwichLayersInfo { UserType = 3, UserId = 7, Layers = "11" };
            Assert.True(menu.SaveTreeUserInfo(new List<SwichLayersInfo> { menu }).ResultFlg);
            Assert.Single(menu.GetTreeUserInfo().ResultList.Cast<SwichLayersInfo>(), s => s.UserId == 7 && s.Layers == "11");
        }

        [Fact]
        public void LayerCatalogueFiltersByOwnerUnderTheCountryAirspaceAirportTree()
        {
            List<TreeNodeDal> tree = AirspaceLayerInfo.GetTreeNodeDal(true);
            // The tree has three roots; under the third is node "1|1", whose children are "2|1"
            // and "1|2".
            Assert.Equal(new[] { "-99|-99", "-1|-1", "0|1" }, tree.Select(s => s.Name));
            TreeNodeDal airspace = Assert.Single(tree[2].ChildNodes);
            Assert.Equal("1|1", airspace.Name);
            Assert.Equal(new[] { "2|1", "1|2" }, airspace.ChildNodes.Select(s => s.Name));

            List<AirspaceLayerInfo> layers = new AirspaceLayerInfo().GetLayerList(null, 1, null, null).ResultList.Cast<AirspaceLayerInfo>().ToList();
            // GetFilterData keeps four layers for "1|1", none for "-1|-1", and for "-99|-99"
            // returns the very list it was given.
            Assert.Equal(4, AirspaceLayerInfo.GetFilterData(layers, airspace.Name).Count);
            // Passing only RuleLayer as the relation filter narrows the result to one layer of
            // that type.
            var rules = new AirspaceLayerInfo().GetLayerList(null, 1, null, new List<LayerRelationTypeEnum> { LayerRelationTypeEnum.RuleLayer });
            Assert.Equal(LayerRelationTypeEnum.RuleLayer, Assert.Single(rules.ResultList.Cast<AirspaceLayerInfo>()).LayerType);
            Assert.Empty(AirspaceLayerInfo.GetFilterData(layers, "-1|-1"));
            Assert.Same(layers, AirspaceLayerInfo.GetFilterData(layers, "-99|-99"));
            Assert.Equal("2|1", new AirspaceLayerInfo().Add("2|1", "示例机场", 1).KeyValue);
        }

        [Fact]
        public void UnitsOfMeasurementMarkTheirBusinessTypesAndKeepTheUsersChoice()
        {
            // Units for 1,1 come back as two types in order; the first has two business entries,
            // only the first of them selected, and a third argument of 12 narrows the list to one
            // unit.
            List<UnitOfMeasurement> units = new UnitOfMeasurement().GetList(1, 1).ResultList.Cast<UnitOfMeasurement>().ToList();
            Assert.Equal(new[] { "距离", "高度" }, units.Select(s => s.UnitTypeName));
            Assert.Equal(new[] { true, false }, units[0].BusinessInfoList.Select(s => s.ColSelected));
            Assert.Single(new UnitOfMeasurement().GetList(1, 1, 12).ResultList);
            Assert.Equal(new[] { "1", "2" }, new BusinessInfo().GetList(1).Select(s => s.BusinessId));

            var unit = new UnitOfMeasurement();
            // The user's unit choice is read, changed to "2", saved and read back, then set to "1"
            // again so that later tests see the original choice.
            var status = (UnitStatusInfo)unit.getStatusId((EditorUserType)1, 1).ResultData;
            status.UnitType = "2";
            Assert.True(unit.updateStatusId((EditorUserType)1, status).ResultFlg);
            Assert.Equal("2", ((UnitStatusInfo)unit.initUnitTypeDetailInfo((EditorUserType)1, "1").ResultData).UnitType);
            status.UnitType = "1";
            Assert.True(unit.updateStatusId((EditorUserType)1, status).ResultFlg);
        }

        [Fact]
        public void MacroCommandsAreReadByGroupDeletedByKeyAndRestored()
        {
            var manager = new MacrocmdManager();
            List<MacrocmdManager> group = manager.GetDataList("1").ResultList.Cast<MacrocmdManager>().ToList();
            Assert.Equal(new[] { "雷达故障", "气象故障" }, group.Select(s => s.MacrocmdName));
            Assert.Equal("空域图层", ((MacrocmdManager)manager.GetData<MacrocmdManager>("3").ResultData).MacrocmdName);

            // The first command is edited and the second deleted; RestoreData("1") then brings
            // back both original texts, undoing the edit as well.
            group[0].CmdText = "RADAR STBY";
            Assert.True(manager.SaveData(group[0]).ResultFlg);
            Assert.True(manager.DeleteData(group[1]).ResultFlg);
            Assert.Equal(new[] { "RADAR STBY" }, manager.GetDataList("1").ResultList.Cast<MacrocmdManager>().Select(s => s.CmdText));
            Assert.True(manager.RestoreData("1").ResultFlg);
            Assert.Equal(new[] { "RADAR OFF", "WX OFF" }, manager.GetDataList("1").ResultList.Cast<MacrocmdManager>().Select(s => s.CmdText));

            var alert = new AlertMode { AlarmName = "告警" };
            var saved = (AlertMode)alert.SaveData(alert).ResultData;
            Assert.Equal("告警", ((AlertMode)alert.GetData<AlertMode>(saved.Key).ResultData).AlarmName);
            Assert.True(alert.DeleteData(saved).ResultFlg);
            // Once the alert mode is deleted, a read by its key yields a null ResultData rather
            // than a failure.
            Assert.Null(alert.GetData<AlertMode>(saved.Key).ResultData);
        }

        [Fact]
        public void ReadsFailSoftlyWhenTheServerIsDownOrAnApiIsNotConfigured()
        {
            string read = SystemConfig.Instance.SystemServerInfo.ServerApi.ReadAirportAirspaceMultiple;
            // GetMapData returns a map for valid arguments and null when the arguments are null.
            Assert.IsType<AirSpaceData>(new AirSpaceData().GetMapData(new { airspaceId = 1 }, read, out bool flag, out string msg));
            Assert.Null(new AirSpaceData().GetMapData(null, read, out flag, out msg));

            // In the Down block the server cannot be reached, and every read gives null, an empty
            // list or a false flag instead of throwing.
            StandIn.Down(() =>
            {
                Assert.Null(new AirSpaceData().GetMapData(new { airspaceId = 1 }, read, out flag, out msg));
                Assert.False(new AirSpaceData().GetDataList<AirSpaceData>(new AbstractBaseDal { Name = "1" }).ResultFlg);
                Assert.Null(new AirSpaceData().GetLayerInfos(1));
                Assert.Empty(AirspaceLayerInfo.GetTreeNodeDal(true));
                Assert.Empty(new BusinessInfo().GetList(1));
                Assert.False(new SwichLayersInfo().GetTreeUserInfo().ResultFlg);
            });

            // Inside WithoutApis the two named API entries are unset; the calls report a message
            // or a false flag, and saving layer switches fails.
            StandIn.WithoutApis(() =>
            {
                Assert.Equal("没有配置读取图层开关信息!", new SwichLayersInfo().GetData(2, 1).ResultMsg);
                Assert.Equal("请求接口没有配置", new SwichLayersInfo().SaveTreeUserInfo(new List<SwichLayersInfo>()).ResultMsg);
                Assert.False(AirSpaceDataTests.Load().SaveLayersSwitch().ResultFlg);
            }, "SwichLayersInfo", "MenuLayerBehavior");
        }
    }
}
