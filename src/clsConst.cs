/*
 * Holds the language names compared with session language values, and the direction and alignment
 * strings clsFuncs returns for them.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MySql.Data;
using MySql.Data.MySqlClient;

namespace Fenlenix
{
    public class clsConst
    {
        #region Constants
        public const string LanguageCode_English = "English";
        public const string LanguageCode_Spanish = "Spanish";
        public const string LanguageCode_Chinese_Traditional = "Chinese";
        public const string LanguageCode_Arabic = "Arabic";
        public const string LanguageCode_Malay = "Malay";

        /// <summary>
        /// Only Arabic maps to rtl in clsFuncs; every other name gets ltr.
        /// </summary>
        public const string ControlDirection_RTL = "rtl";
        public const string ControlDirection_LTR = "ltr";

        public const string ControlAlign_Right = "right";
        public const string ControlAlign_Left = "left";
        #endregion
    }
}
