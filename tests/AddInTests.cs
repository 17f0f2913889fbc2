/*
 * Drives the add-in through its ribbon against the in-memory workbook, and xUnit builds a fresh
 * workbook, add-in and ribbon for each test, then clicks Stop when the test ends. Service tests
 * start the add-in's HTTP endpoint on a free loopback port that is written into the workbook's
 * Subject, send GET requests of the form operation?arguments, and flatten each XML reply into a
 * string array. They also check the Operation and LastError label texts and which of Start and
 * Stop is enabled.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Office.Tools.Ribbon;
using PivotTableSvcAddIn;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

public class AddInTests : IDisposable
{
    readonly Excel.Application excel = new Excel.Application { ActiveWorkbook = Example.Program.OpenWorkbook("") };
    readonly Ribbon1 ribbon;
    /// <summary>
    /// Null until Start has run; Get checks it so that the service starts on the first request.
    /// </summary>
    string url;

    public AddInTests()
    {
        ribbon = (Ribbon1)new ThisAddIn(excel).CreateRibbonObjects();
    }

    /// <summary>
    /// When the service never started, Stop is still disabled and the stub's PerformClick ignores
    /// the click, so disposing changes nothing.
    /// </summary>
    public void Dispose() => Click(ribbon.btnStop);

    static void Click(RibbonButton button)
    {
        // A Windows Forms timer ticks only while a message loop runs, such as inside a modal form
        // opened during the click. Each tick closes every open form so the click can return, and
        // the using block stops the timer afterwards.
        using (var timer = new Timer { Interval = 100, Enabled = true })
        {
            timer.Tick += (sender, e) => Application.OpenForms.Cast<Form>().ToList().ForEach(form => form.Close());
            button.PerformClick();
        }
    }

    void Start()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        excel.ActiveWorkbook.Subject = url = "http://localhost:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/excel";
        listener.Stop();
        Click(ribbon.btnStart);
    }

    string[] Get(string query)
    {
        if (url == null)
            Start();
        var reply = XElement.Parse(new WebClient().DownloadString(url + "/" + query));
        // A string array comes back with the root ArrayOfstring and yields its children's values.
        // Any other root, such as a lone string or a Boolean, yields its text as one item, so true
        // becomes { "true" }.
        return reply.Name.LocalName == "ArrayOfstring" ? reply.Elements().Select(element => element.Value).ToArray() : new[] { reply.Value };
    }

    [Fact]
    public void Url_GivesTheDefaultsOrSplitsTheSubject()
    {
        ribbon.btnURL.PerformClick();
        Assert.Equal(("http://localhost:8181/excel", "net.tcp://localhost:8282/excel"), (ribbon.txtHttp.Text, ribbon.txtNetTcp.Text));
        excel.ActiveWorkbook.Subject = "a|b";
        ribbon.btnURL.PerformClick();
        Assert.Equal(("a", "b"), (ribbon.txtHttp.Text, ribbon.txtNetTcp.Text));
    }

    [Fact]
    public void StartAndStop_SwapTheButtonsAndStopSavesTheUrl()
    {
        Start();
        Assert.StartsWith("Operation: Service Started", ribbon.lblStatus.Label);
        Assert.Equal((false, true), (ribbon.btnStart.Enabled, ribbon.btnStop.Enabled));
        Click(ribbon.btnStop);
        Assert.StartsWith("Operation: Service Stopped", ribbon.lblStatus.Label);
        Assert.Equal((true, false), (ribbon.btnStart.Enabled, ribbon.btnStop.Enabled));
        // Stopping writes both addresses back into Subject, joined by a bar. The net.tcp part is
        // empty here because the Subject set in Start had none.
        Assert.Equal(url + "|", excel.ActiveWorkbook.Subject);
    }

    [Fact]
    public void Start_WithAUrlThatIsNotOne_SetsTheErrorAndKeepsStartEnabled()
    {
        excel.ActiveWorkbook.Subject = "not a url";
        Click(ribbon.btnStart);
        Assert.StartsWith("LastError: Invalid URI", ribbon.lblError.Label);
        Assert.True(ribbon.btnStart.Enabled);
    }

    [Fact]
    public void ExcelTest_SaysHello()
    {
        Assert.Equal(new[] { "Hello bob" }, Get("ExcelTest?name=bob"));
        Assert.StartsWith("Operation: ExcelTest/bob", ribbon.lblStatus.Label);
    }

    [Fact]
    public void ExcelInfo_ListsTheSheetsAndSlicersWithTheirPivotTables()
    {
        Assert.Equal(new[] { "Book = Book1.xlsx", "Sheet = Sales", " ... PivotTable = SalesByRegion", "Sheet = Costs", " ... PivotTable = CostsByRegion", "Sheet = Notes",
            "Slicer = Slicer_Region", " ... PivotTable = SalesByRegion", " ... PivotTable = CostsByRegion", "Slicer = Slicer_Year", " ... PivotTable = SalesByRegion" }, Get("ExcelInfo?name=x").Skip(1));
        Assert.StartsWith("Operation: ExcelInfo/x", ribbon.lblStatus.Label);
    }

    [Fact]
    public void GetSlicerItems_ListsTheCaptions()
    {
        Assert.Equal(new[] { "East", "North East", "West" }, Get("GetSlicerItems?name=Slicer_Region"));
        Assert.StartsWith("Operation: GetSlicerItems/Slicer_Region", ribbon.lblStatus.Label);
    }

    [Fact]
    public void SetSlicerFilter_ShowsWholeCaptionsAndAnEmptyFilterShowsAll()
    {
        var slicer = excel.ActiveWorkbook.SlicerCaches["Slicer_Region"];
        // Captions are separated by a tilde and matched whole, so North East stays one caption.
        // The visible list then holds item names, not captions.
        Assert.Equal(new[] { "true" }, Get("SetSlicerFilter?name=Slicer_Region&filter=North East~West"));
        Assert.StartsWith("Operation: SetSlicerFilter/Slicer_Region/North East~West", ribbon.lblStatus.Label);
        Assert.Equal(new[] { "[Region].&[North East]", "[Region].&[West]" }, slicer.VisibleSlicerItemsList);
        // An empty filter makes all three Region items visible again.
        Get("SetSlicerFilter?name=Slicer_Region&filter=");
        Assert.Equal(3, slicer.VisibleSlicerItemsList.Length);
    }

    [Fact]
    public void GetPivotTable_JoinsEachRowsCellsWithTheDelimiter()
    {
        Assert.Equal(new[] { "Region;Costs", "East;60", "North East;50", "West;70", "Grand Total;180" }, Get("GetPivotTable?sheetname=Costs&tablename=CostsByRegion&delimiter=;"));
        Assert.StartsWith("Operation: GetPivotTable/Costs/CostsByRegion", ribbon.lblStatus.Label);
    }

    [Fact]
    public void UnknownNames_ReturnNothingAndSetTheError()
    {
        Assert.Equal(new[] { "false" }, Get("SetSlicerFilter?name=Nope&filter=East"));
        Assert.StartsWith("LastError: SetSlicerFilter/", ribbon.lblError.Label);
        Assert.Empty(Get("GetPivotTable?sheetname=Sales&tablename=Nope&delimiter=,"));
        Assert.StartsWith("LastError: GetPivotTable/", ribbon.lblError.Label);
        // Without an active workbook, ExcelInfo still answers, but with only one line.
        excel.ActiveWorkbook = null;
        Assert.Single(Get("ExcelInfo?name=x"));
        Assert.StartsWith("LastError: ExcelInfo/", ribbon.lblError.Label);
    }
}
