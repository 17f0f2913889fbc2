// Stand-in for the Visual Studio Tools for Office runtime, which no registry serves: a ribbon is a list of
// tabs holding groups holding controls, which the host walks, and whose buttons it clicks with PerformClick.
using System;
using System.Collections.Generic;

namespace Microsoft.Office.Tools.Ribbon
{
    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);

    public class RibbonControlEventArgs : EventArgs { }

    public class RibbonUIEventArgs : EventArgs { }

    public class RibbonControl
    {
        public string Label { get; set; }
        public bool Enabled { get; set; } = true;
    }

    public class RibbonButton : RibbonControl
    {
        public event RibbonControlEventHandler Click;

        public void PerformClick()
        {
            if (Enabled)
                Click?.Invoke(this, new RibbonControlEventArgs());
        }
    }

    public class RibbonLabel : RibbonControl { }

    public class RibbonEditBox : RibbonControl
    {
        public string Text { get; set; } = "";
    }

    public class RibbonGroup
    {
        public List<RibbonControl> Items { get; } = new List<RibbonControl>();
    }

    public class RibbonTab
    {
        public List<RibbonGroup> Groups { get; } = new List<RibbonGroup>();
    }

    public class RibbonFactory
    {
        public RibbonTab CreateRibbonTab() => new RibbonTab();
        public RibbonGroup CreateRibbonGroup() => new RibbonGroup();
        public RibbonButton CreateRibbonButton() => new RibbonButton();
        public RibbonLabel CreateRibbonLabel() => new RibbonLabel();
        public RibbonEditBox CreateRibbonEditBox() => new RibbonEditBox();
    }

    public class RibbonBase
    {
        public RibbonBase(RibbonFactory factory) => Factory = factory;

        public RibbonFactory Factory { get; }
        public List<RibbonTab> Tabs { get; } = new List<RibbonTab>();

        protected virtual void Dispose(bool disposing) { }
    }

    public class RibbonCollectionBase
    {
        readonly Dictionary<Type, RibbonBase> ribbons = new Dictionary<Type, RibbonBase>();

        protected T GetRibbon<T>() where T : RibbonBase, new()
        {
            if (!ribbons.ContainsKey(typeof(T)))
                ribbons[typeof(T)] = new T();
            return (T)ribbons[typeof(T)];
        }
    }
}

namespace Microsoft.Office.Tools.Excel
{
    public class ApplicationFactory
    {
        readonly Ribbon.RibbonFactory ribbonFactory = new Ribbon.RibbonFactory();

        public Ribbon.RibbonFactory GetRibbonFactory() => ribbonFactory;
    }
}

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    public sealed class CachedAttribute : Attribute { }
}

namespace Microsoft.Office.Core
{
    /// <summary>
    /// This stub defines only these two members, with Office's values; Office's MsoTriState also
    /// has msoCTrue, msoTriStateMixed and msoTriStateToggle.
    /// </summary>
    public enum MsoTriState { msoFalse = 0, msoTrue = -1 }
}
