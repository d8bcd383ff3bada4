using Infrastructure.Models.Clients;
using Infrastructure.Models.Common;
using Infrastructure.Utils;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Infrastructure.Tests
{
    /// <summary>
    /// The one place that sets what the clients read, before any client is made.
    /// </summary>
    public static class Settings
    {
        public const string CategoryId = "category-client", CategorySecret = "category-secret";
        public const string CommodityId = "commodity-client", CommoditySecret = "commodity-secret";

        static Settings()
        {
            Global.Muid = 1001;
            Global.Uuid = 2002;
            CategoryServiceModel.CategoryServiceClientId = SafeUtil.AesEncrypt(CategoryId, "");
            CategoryServiceModel.CategoryServiceClientSecret = SafeUtil.AesEncrypt(CategorySecret, "");
            CommodityModel.CommodityClientId = SafeUtil.AesEncrypt(CommodityId, "");
            CommodityModel.CommodityClientSecret = SafeUtil.AesEncrypt(CommoditySecret, "");
        }

        public static void Apply()
        {
        }
    }
}
