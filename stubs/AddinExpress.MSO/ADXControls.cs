// Stand-in for Add-in Express (AddinExpress.MSO): command bars, context menus and ribbon controls as
// the add-in's designer code builds them; a host shows them and presses their buttons.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AddinExpress.MSO
{
    public delegate void ADXClick_EventHandler(object sender);

    public delegate void ADXRibbonOnAction_EventHandler(object sender, IRibbonControl control, bool pressed);

    public enum ADXRibbons
    {
        msrOutlookMailCompose = 1,
        msrOutlookExplorer = 2
    }

    public enum ADXRibbonXControlSize
    {
        adxRibbonControlSizeLarge = 1
    }

    /// <summary>
    /// Empty in this stub. The ribbon control interface of Add-in Express, like Office's
    /// IRibbonControl, carries Id, Context and Tag, so handlers here can read nothing from the
    /// control they receive.
    /// </summary>
    public interface IRibbonControl
    {
    }

    /// <summary>
    /// A control of the add-in; it adds itself to the module's container.
    /// </summary>
    public class ADXControl : Component
    {
        public ADXControl(IContainer container)
        {
            container.Add(this);
        }

        public string Caption { get; set; }

        public List<ADXControl> Controls { get; } = new List<ADXControl>();

        public bool Temporary { get; set; }

        public int UpdateCounter { get; set; }

        public Color ImageTransparentColor { get; set; }

        public int Image { get; set; }

        public ImageList ImageList { get; set; }

        public string Id { get; set; }

        public string KeyTip { get; set; }

        public ADXRibbons Ribbons { get; set; }

        /// <summary>
        /// The host's part: the user presses the control.
        /// </summary>
        public virtual void PerformClick()
        {
        }
    }

    public class ADXCommandBar : ADXControl
    {
        public ADXCommandBar(IContainer container) : base(container)
        {
        }

        public string CommandBarName { get; set; }

        public string CommandBarTag { get; set; }
    }

    public class ADXOlExplorerCommandBar : ADXCommandBar
    {
        public ADXOlExplorerCommandBar(IContainer container) : base(container)
        {
        }
    }

    public class ADXOlInspectorCommandBar : ADXCommandBar
    {
        public ADXOlInspectorCommandBar(IContainer container) : base(container)
        {
        }
    }

    public class ADXContextMenu : ADXCommandBar
    {
        public ADXContextMenu(IContainer container) : base(container)
        {
        }

        public ADXOfficeHostApp SupportedApp { get; set; }

        public ADXOfficeHostApp SupportedApps { get; set; }
    }

    public class ADXCommandBarButton : ADXControl
    {
        public ADXCommandBarButton(IContainer container) : base(container)
        {
        }

        public bool BeginGroup { get; set; }

        public string ControlTag { get; set; }

        public event ADXClick_EventHandler Click;

        public override void PerformClick()
        {
            if (Click != null)
            {
                Click(this);
            }
        }
    }

    public class ADXRibbonTab : ADXControl
    {
        public ADXRibbonTab(IContainer container) : base(container)
        {
        }
    }

    public class ADXRibbonGroup : ADXControl
    {
        public ADXRibbonGroup(IContainer container) : base(container)
        {
        }
    }

    public class ADXRibbonButton : ADXControl, IRibbonControl
    {
        public ADXRibbonButton(IContainer container) : base(container)
        {
        }

        public ADXRibbonXControlSize Size { get; set; }

        public event ADXRibbonOnAction_EventHandler OnClick;

        /// <summary>
        /// The button is also the ribbon control that OnClick hands on.
        /// </summary>
        public override void PerformClick()
        {
            if (OnClick != null)
            {
                OnClick(this, this, false);
            }
        }
    }
}
