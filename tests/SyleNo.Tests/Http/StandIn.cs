using System;
using System.Collections.Generic;
using System.Linq;
using SyleNo.Common;
using Xunit;

namespace SyleNo.Tests.Http
{
    /// <summary>
    /// Tests against the stand-in map data server that test.sh starts (SystemConfig.json beside
    /// the assemblies points at it). Not run in parallel: some tests point the client away.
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
}
