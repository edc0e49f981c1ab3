/*
 * Code-behind for the error master page: it declares the head and MainContent placeholders that
 * content pages fill, and Page_Load does nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WELRINIX.Views.Shared
{
    public partial class Error : System.Web.UI.MasterPage
    {
        protected ContentPlaceHolder head;
        protected ContentPlaceHolder MainContent;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
