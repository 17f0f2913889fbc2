namespace PivotTableSvcAddIn {
    partial class Ribbon1 {
        internal Microsoft.Office.Tools.Ribbon.RibbonTab tab1;

        private void InitializeComponent() {
            this.tab1 = this.Factory.CreateRibbonTab();
            this.grpService = this.Factory.CreateRibbonGroup();
            this.btnStart = this.Factory.CreateRibbonButton();
            this.btnStop = this.Factory.CreateRibbonButton();
            this.lblStatus = this.Factory.CreateRibbonLabel();
            this.lblError = this.Factory.CreateRibbonLabel();
            this.group1 = this.Factory.CreateRibbonGroup();
            this.btnURL = this.Factory.CreateRibbonButton();
            this.txtHttp = this.Factory.CreateRibbonEditBox();
            this.group2 = this.Factory.CreateRibbonGroup();
            this.txtNetTcp = this.Factory.CreateRibbonEditBox();
            this.tab1.Groups.Add(this.grpService);
            this.tab1.Groups.Add(this.group1);
            this.tab1.Groups.Add(this.group2);
            this.grpService.Items.Add(this.btnStart);
            this.grpService.Items.Add(this.btnStop);
            this.grpService.Items.Add(this.lblStatus);
            this.grpService.Items.Add(this.lblError);
            this.btnStart.Label = "Start";
            this.btnStart.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnStart_Click);
            this.btnStop.Enabled = false;
            this.btnStop.Label = "Stop";
            this.btnStop.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnStop_Click);
            this.lblStatus.Label = "Operation:";
            this.lblError.Label = "LastError:";
            this.group1.Items.Add(this.btnURL);
            this.group1.Items.Add(this.txtHttp);
            this.btnURL.Label = "URL";
            this.btnURL.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnURL_Click);
            this.txtHttp.Label = "Http";
            this.group2.Items.Add(this.txtNetTcp);
            this.txtNetTcp.Label = "NetTcp";
            this.Tabs.Add(this.tab1);
        }
    }
}
