using System;
using System.Data;
using DevExpress.XtraGrid.Views.Grid;
using FormModule;
using Xunit;

namespace Tests
{
    [Collection("Database")]
    public class AccountTests
    {
        [Fact]
        public void Probe()
        {
            using (var h = new FormHarness<frmPurchaseAccount>())
            {
                h.Form.DoAdd(h.Button("btnAdd"));
            }
        }
    }
}
