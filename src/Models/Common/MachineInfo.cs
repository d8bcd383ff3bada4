/*
 * Data-transfer types describing the host machine, with fields mapped to camelCase JSON names by
 * JsonProperty. MachineInfo holds hardware, network, user and system details as strings, and nests
 * an OperateSystemInfo with the version, platform and service-pack text. Fields are public and
 * have no defaults, so any that are not filled serialize as null under Newtonsoft's default
 * settings.
 */
using Newtonsoft.Json;
using System;

namespace Infrastructure.Models.Common
{
    public class MachineInfo
    {
        [JsonProperty("cpuID")]
        public string CpuID;

        [JsonProperty("macAddress")]
        public string MacAddress;

        [JsonProperty("diskID")]
        public string DiskID;

        [JsonProperty("ipAddress")]
        public string IpAddress;

        [JsonProperty("loginUserName")]
        public string LoginUserName;

        [JsonProperty("computerName")]
        public string ComputerName;

        [JsonProperty("systemType")]
        public string SystemType;

        [JsonProperty("totalPhysicalMemory")]
        public string TotalPhysicalMemory;

        [JsonProperty("machineCode")]
        public string MachineCode;

        /// <summary>
        /// Nested object, serialized as a JSON object under optSystemInfo.
        /// </summary>
        [JsonProperty("optSystemInfo")]
        public OperateSystemInfo OptSystemInfo;

    }

    public class OperateSystemInfo
    {
        [JsonProperty("version")]
        public string Version;

        [JsonProperty("platform")]
        public string Platform;

        [JsonProperty("servicePack")]
        public string ServicePack;

        [JsonProperty("versionString")]
        public string VersionString;
    }
}
