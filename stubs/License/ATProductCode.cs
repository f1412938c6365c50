// Stand-in for the Atlas server: the products the licence server knows, by product code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALBEREL.Atlas.License
{
    public static class ATProductCode
    {
        public const int Collaboration = 0;
        public const int UnifiedMessaging = 1;
        public const int Mobile = 2;
        public const int CallCenterAgent = 42;
        public const int Visualization = 44;
        public const int TapiLine = 100;

        /// <summary>The known products: code, name, licence for users (true) or for lines (false), in the system's default order.</summary>
        private static readonly List<Tuple<int, string, bool>> s_products = new List<Tuple<int, string, bool>>
        {
            Tuple.Create(Collaboration, "Atlas Collaboration", true),
            Tuple.Create(UnifiedMessaging, "Atlas Unified Messaging", true),
            Tuple.Create(Mobile, "Atlas Mobile", true),
            Tuple.Create(CallCenterAgent, "Atlas Call Center Agent", true),
            Tuple.Create(Visualization, "Atlas Visualization", true),
            Tuple.Create(TapiLine, "Atlas TAPI Line", false),
        };

        public static string GetName(int a_productCode)
        {
            Tuple<int, string, bool> product = s_products.FirstOrDefault(p => p.Item1 == a_productCode);
            return product == null ? "Product " + a_productCode : product.Item2;
        }

        /// <summary>The codes of the products that are licensed per user and so shared out over the branches, in the system's default order.</summary>
        public static List<int> GetBranchCodes()
        {
            return s_products.Where(p => p.Item3).Select(p => p.Item1).ToList();
        }

        /// <summary>The codes of all known products, in the system's default order.</summary>
        public static List<int> GetCodes()
        {
            return s_products.Select(p => p.Item1).ToList();
        }

        public static bool IsUserProduct(int a_productCode)
        {
            return s_products.Any(p => p.Item1 == a_productCode && p.Item3);
        }

        /// <summary>The product's fixed GUID, built from its code.</summary>
        public static ATGuid GetProductGuid(int a_productCode)
        {
            return new ATGuid(string.Format("00000000-0000-0000-0001-{0:x12}", a_productCode));
        }
    }
}
