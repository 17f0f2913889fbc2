/*
 * Hosts a WCF web service inside Excel, controlled from the ribbon. The URL button fills the HTTP
 * and net.tcp address boxes from the active workbook's Subject, or from localhost defaults when
 * Subject is empty. Start wraps one MyService object in a WebServiceHost with an HTTP endpoint
 * and, if an address is given, a net.tcp endpoint. Stop closes the host and saves both addresses
 * back into Subject. The two Display functions update the labels and are also handed to the
 * service as delegates.
 */
using Microsoft.Office.Tools.Ribbon;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using System;
using System.ServiceModel.Description;
using System.ServiceModel.Web;

namespace PivotTableSvcAddIn {
    public partial class Ribbon1 : RibbonBase {
        private System.ComponentModel.IContainer components;
        internal RibbonGroup grpService;
        internal RibbonButton btnStart;
        internal RibbonButton btnStop;
        internal RibbonLabel lblStatus;
        internal RibbonLabel lblError;
        internal RibbonEditBox txtHttp;
        internal RibbonGroup group1;
        internal RibbonButton btnURL;
        internal RibbonGroup group2;
        internal RibbonEditBox txtNetTcp;

        public Ribbon1()
            : base(Globals.Factory.GetRibbonFactory())
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void Ribbon1_Load(object sender, RibbonUIEventArgs e) {
        }
        /// <summary>
        /// Both are assigned in Start, and host is closed in Stop, so they stay alive between the
        /// two clicks.
        /// </summary>
        MyService svc;
        WebServiceHost host;

        void btnURL_Click(object sender, RibbonControlEventArgs e)
        {
            // An empty Subject means no addresses have been saved yet, so the defaults are used.
            if (Globals.ThisAddIn.Application.ActiveWorkbook.Subject == "") {
                this.txtHttp.Text = "http://localhost:8181/excel|net.tcp://localhost:8282/excel";
            }
            else {
                this.txtHttp.Text = Globals.ThisAddIn.Application.ActiveWorkbook.Subject;
            }
            if (txtHttp.Text.Contains("|")) {
                var arr = txtHttp.Text.Split('|');
                this.txtHttp.Text = arr[0];
                this.txtNetTcp.Text = arr[1];
            }
        }

        void btnStart_Click(object sender, RibbonControlEventArgs e)
        {
            if (this.txtHttp.Text == "")
            {
                // Fills the addresses the same way the URL button does, so the Uri constructor
                // below gets a non-empty base address.
                btnURL_Click(sender, e);
            }
            try
            {
                //Initiate service 
                svc = new MyService();
                //Dependency injection to service class from UI 
                svc.DisplayInfoHandler = new MyService.DisplayDelegate(DisplayInfoFunc);
                svc.DisplayErrorHandler = new MyService.DisplayDelegate(DisplayErrorFunc);
                //initiate host 
                host = new WebServiceHost(svc,new Uri(txtHttp.Text));
                // The host serves the single svc object built above, so the delegates set on it
                // apply to every call.
                host.Description.Behaviors.Add(new ServiceThrottlingBehavior()
                {
                    MaxConcurrentSessions = 1 //set concurrentsession number to implement singleton effect 
                });
                //set httpbingding 
                host.AddServiceEndpoint(typeof(IMyService), new System.ServiceModel.WebHttpBinding(), "");
                // Endpoints[0] is the HTTP endpoint, because it was added first, so the help page
                // is attached only to that endpoint.
                host.Description.Endpoints[0].Behaviors.Add(new WebHttpBehavior()
                {
                    HelpEnabled = true //enable help page 
                });
                //set nettcpbing if set 
                if (this.txtNetTcp.Text != "")
                {
                    host.AddServiceEndpoint(typeof(IMyService), new System.ServiceModel.NetTcpBinding(), this.txtNetTcp.Text);
                }
                //start host 
                host.Open();
                // Clears any earlier error so it does not stay next to the success message.
                DisplayErrorFunc("");
                DisplayInfoFunc("Service Started");
                System.Windows.Forms.MessageBox.Show(this.lblStatus.Label);
                this.btnStart.Enabled = false;
                this.btnStop.Enabled = true;
            }
            catch (Exception ex)
            {
                DisplayErrorFunc(ex.Message);
                System.Windows.Forms.MessageBox.Show(this.lblError.Label);
            }

        }
        void btnStop_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                //stop service. 
                host.Close();
                DisplayErrorFunc("");
                DisplayInfoFunc("Service Stopped");
                System.Windows.Forms.MessageBox.Show(this.lblStatus.Label);
                this.btnStart.Enabled = true;
                this.btnStop.Enabled = false;
                // Runs only after Close succeeds. It writes the same "http|tcp" layout that
                // btnURL_Click splits, so the addresses can be restored next time.
                Globals.ThisAddIn.Application.ActiveWorkbook.Subject = txtHttp.Text + "|" + txtNetTcp.Text;
            }
            catch (Exception ex)
            {
                DisplayErrorFunc(ex.Message);
                System.Windows.Forms.MessageBox.Show(this.lblError.Label);
            }
        }

        void DisplayInfoFunc(string msg)
        {
            // Gives a label such as "Operation: Service Started @ " followed by the current short
            // time.
            this.lblStatus.Label = "Operation: " + msg + " @ " + DateTime.Now.ToShortTimeString();
        }
        void DisplayErrorFunc(string msg)
        {
            this.lblError.Label = "LastError: " + msg + " @ " + DateTime.Now.ToShortTimeString();
        }
    }
}
