// Stand-in for the outside AjaxControlToolkit assembly, which no registry serves here. It holds
// only the three extenders the pages declare, each writing a few lines of browser script:
// ConfirmButtonExtender asks confirm(ConfirmText) on its target's click, ModalPopupExtender shows
// its PopupControlID panel on its target's click or after Show(), CalendarExtender attaches a date
// picker to its TextBox that writes the date in its Format.
using System.Web;
using System.Web.UI;

namespace AjaxControlToolkit
{
    public abstract class ExtenderBase : Control
    {
        public string TargetControlID { get; set; }

        protected Control Find(string id)
        {
            return NamingContainer.FindControl(id) ?? Page.FindControl(id);
        }

        protected static string Js(string text)
        {
            return "'" + HttpUtility.JavaScriptStringEncode(text ?? "") + "'";
        }

        protected void Startup(string script)
        {
            ScriptManager.RegisterStartupScript(Page, GetType(), ClientID, script, true);
        }
    }

    public class ConfirmButtonExtender : ExtenderBase
    {
        public string ConfirmText { get; set; }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            ((IAttributeAccessor)Find(TargetControlID)).SetAttribute("onclick", "if (!confirm(" + Js(ConfirmText) + ")) return false;");
        }
    }

    public class ModalPopupExtender : ExtenderBase
    {
        public string PopupControlID { get; set; }
        bool shown;

        public void Show()
        {
            shown = true;
        }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            Control popup = Find(PopupControlID);
            ((IAttributeAccessor)popup).SetAttribute("style", "display:none;position:fixed;top:15%;left:25%;z-index:100;background:#fff;border:1px solid #333;padding:8px");
            string show = "document.getElementById('" + popup.ClientID + "').style.display='block';";
            Control target = Find(TargetControlID);
            if (target is IAttributeAccessor) ((IAttributeAccessor)target).SetAttribute("onclick", show + "return false;");
            if (shown) Startup(show);
        }
    }

    public class CalendarExtender : ExtenderBase
    {
        public string Format { get; set; }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            Startup("(function (box, format) { if (!box || box.nextSibling && box.nextSibling.type == 'date') return;"
                + " var picker = document.createElement('input'); picker.type = 'date';"
                + " picker.onchange = function () { var p = picker.value.split('-');"
                + " box.value = format.replace('yyyy', p[0]).replace('MM', p[1]).replace('dd', p[2]); };"
                + " box.parentNode.insertBefore(picker, box.nextSibling); })(document.getElementById('"
                + Find(TargetControlID).ClientID + "'), " + Js(Format ?? "yyyy-MM-dd") + ");");
        }
    }
}
