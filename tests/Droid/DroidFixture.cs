using System;
using System.Collections.Generic;
using AndroidHost;
using SolmeVik.Droid.UI;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.Tests.Server;
using Xunit;

namespace SolmeVik.Tests.Droid
{
    /// <summary>
    /// The shared screens (SolmeVik.Droid.UI) as the Hotel app's: the ERP server stand-in with its own data (a fresh one for
    /// each test class) and a device that starts the library as the app's splash screen does.
    /// </summary>
    public sealed class DroidFixture : ErpServerFixture
    {
        public const string Product = "HotelMobile";

        public DroidFixture() : base(null, Product)
        {
        }

        /// <summary>A fresh device with the library started as the product's app, signed in (behind the licence check) when a user is given.</summary>
        public Device Open(string userId = null, string password = null)
        {
            // a fresh app: no list is in a lookup's choosing mode yet
            BaseInfoListActivity.SetSelectedObjectAction = null;
            BaseInfoListActivity.SetSelectedObjectListAction = null;
            var device = Device.Open(typeof(BaseMainActivity).Assembly);
            // The error log's SystemName is this product name (see MessageTests).
            device.StartProduct(Product);
            if (userId != null)
                device.Session(userId, password ?? userId);
            return device;
        }

        /// <summary>The local setting the app keeps (ApplicationUtils.GetLocalConfig).</summary>
        public string LocalConfig(string id) => ApplicationUtils.GetLocalConfig(id, null);

        /// <summary>The first row of a query on the server's database, column by column.</summary>
        public IDictionary<string, object> Row(string sql)
        {
            var table = Server.Query(sql);
            // Null when no row matches, so a test can assert a deletion.
            if (table.Rows.Count == 0)
                return null;
            var row = new Dictionary<string, object>();
            foreach (System.Data.DataColumn column in table.Columns)
                row[column.ColumnName] = table.Rows[0][column] is DBNull ? null : table.Rows[0][column];
            return row;
        }
    }
}
