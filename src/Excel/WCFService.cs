/*
 * Defines a WCF service contract whose operations are all reachable by HTTP GET through WebGet, so
 * callers pass the string arguments as query-string parameters named after each parameter.
 */
using PivotTableSvcAddIn;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ServiceModel;
using System.ServiceModel.Web;
using Excel = Microsoft.Office.Interop.Excel;
using Core = Microsoft.Office.Core;

namespace PivotTableSvcAddIn
{
    [ServiceContract]
    public interface IMyService
    {
        [OperationContract]
        [WebGet]
        String ExcelTest(String name);
        [OperationContract]
        [WebGet]
        List<string> ExcelInfo(String name);
        [OperationContract]
        [WebGet]
        List<string> GetSlicerItems(String name);
        /// <summary>
        /// Takes three separate query parameters, unlike the single-argument operations above it.
        /// </summary>
        [OperationContract]
        [WebGet]
        List<string> GetPivotTable(String sheetname, String tablename, String delimiter);
        [OperationContract]
        [WebGet]
        bool SetSlicerFilter(string name, String filter);
    }
}
