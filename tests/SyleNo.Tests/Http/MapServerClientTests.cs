using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SyleNo.Common;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.Http;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using Xunit;

namespace SyleNo.Tests.Http
{
    /// <summary>
    /// The client against the stand-in map data server that test.sh starts (SystemConfig.json
    /// beside the assemblies points at it). Not run in parallel: one test points the client away.
    /// </summary>
    [CollectionDefinition("MapServer", DisableParallelization = true)]
    public class MapServerCollection
    {
    }

    /// <summary>
    /// The client's settings turned for a test and restored after it.
    /// </summary>
    internal static class StandIn
    {
        /// <summary>Runs the calls with the client pointed at a loopback port where nothing listens.</summary>
        public static void Down(Action calls)
        {
            SystemServerInfo info = SystemConfig.Instance.SystemServerInfo;
            string url = info.ServerUrl;
            info.ServerUrl = "http://127.0.0.1:1/";
            try
            {
                calls();
            }
            finally
            {
                info.ServerUrl = url;
            }
        }

        /// <summary>Runs the calls with the named APIs missing from the settings.</summary>
        public static void WithoutApis(Action calls, params string[] names)
        {
            List<string> apiNames = SystemConfig.Instance.SystemServerInfo.ApiNames;
            names.ToList().ForEach(n => apiNames.Remove(n));
            try
            {
                calls();
            }
            finally
            {
                apiNames.AddRange(names);
            }
        }
    }

    [Collection("MapServer")]
    public class MapServerClientTests
    {
        [ApiName(DefaultApiName = "PointInfo", PrimaryKey = "pointId")]
        [JsonObject(MemberSerialization.OptIn)]
        public class Point : BaseDal
        {
            [JsonProperty("pointId")]
            public int? PointId { get; set; }

            [JsonProperty("pointName")]
            public string PointName { get; set; }

            [JsonProperty("airportId")]
            public int? AirportId { get; set; }

            public override string Key => PointId?.ToString();
        }

        [ApiName(DefaultApiName = "NotInTheSettings", PrimaryKey = "id")]
        public class Unconfigured : BaseDal
        {
        }

        public class Ground
        {
            [JsonProperty("pointInfo")]
            public List<Point> Points { get; set; }
        }

        private static Point Save(string name)
        {
            var point = new Point { PointName = name, AirportId = 99 };
            BaseResultEnt result = point.SaveData(point);
            Assert.True(result.ResultFlg, result.ResultMsg);
            return (Point)result.ResultData;
        }

        [Fact]
        public void SavedRecordIsReadBackAndShowsInTheAirportMap()
        {
            Point saved = Save("SavedPoint");
            Assert.True(saved.PointId > 0);

            var read = new Point().GetData<Point>(saved.Key).ResultData as Point;
            Assert.Equal("SavedPoint", read?.PointName);

            BaseResultEnt map = HttpResponse<Ground>.GetModel(
                SystemConfig.Instance.SystemServerInfo.ServerApi.ReadAirportGroundMultiple, new { userId = 1, airportId = 99 });
            Assert.Contains((map.ResultData as Ground).Points, p => p.PointId == saved.PointId);
        }

        [Fact]
        public void DeletedRecordsAreGoneFromTheNextRead()
        {
            Point one = Save("DeleteOne");
            Point two = Save("DeleteTwo");

            Assert.True(one.DeleteData(one).ResultFlg);
            Assert.True(two.DeleteList(new List<IBaseDal> { two, new Point() }).ResultFlg);

            Assert.Null(new Point().GetData<Point>(one.Key).ResultData);
            BaseResultEnt list = new Point().GetDataList<Point>(new AbstractBaseDal { Name = two.Key });
            Assert.True(list.ResultFlg);
            Assert.Empty(list.ResultList);
        }

        [Fact]
        public void NameNotInTheSettingsIsNotConfigured()
        {
            Assert.Null(ApiNameHelper.GetReadApiName("NotInTheSettings"));
            Assert.Equal("read/PointInfo", ApiNameHelper.GetReadApiName("PointInfo"));

            var record = new Unconfigured();
            BaseResultEnt result = record.SaveData(record);
            Assert.False(result.ResultFlg);
            Assert.Equal(HttpResponse<Unconfigured>.NotConfigured, result.ResultMsg);
        }

        [Fact]
        public void StandInNotRunningGivesAFailedResultWithAMessage()
        {
            StandIn.Down(() =>
            {
                BaseResultEnt result = new Point().GetDataList<Point>(new AbstractBaseDal { Name = "1" });
                Assert.False(result.ResultFlg);
                Assert.False(string.IsNullOrEmpty(result.ResultMsg));

                Assert.False(HttpResponse<Point>.Delete(ApiNameHelper.GetDeleteApiName("PointInfo"), "{\"pointId\":1}", out string msg));
                Assert.False(string.IsNullOrEmpty(msg));
            });
        }
    }
}
