/*
 * Shows staff in a paged grid to users whose session role is 1. The staff list is read from the
 * shared cache under "Employee" and loaded from StaffController only when that entry is missing.
 * The grid is bound on first load and again on each page change, so paging reuses the cached list.
 * The grid's grant command passes the row's argument to GrandRole.aspx as its id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Controllerss;
using Core.Contract.DataContract;
using www.Controllers;

namespace www.Admin
{
    public partial class ManagerUser : Page
    {
        #region Property
        private readonly ObjectCache _cache = MemoryCache.Default;
        private readonly StaffController _staffController = new StaffController();
        #endregion
        #region Page
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Convert.ToInt32 turns a missing role (null) into 0, so a visitor who never
                // signed in is not treated as role 1.
                if (Convert.ToInt32(Session["role"]) != 1)
                {
                    Message("Bạn không đủ quyền để thực hiện chức năng này.");
                    Response.Redirect("Default.aspx");
                }
                // Binding only on first load keeps the grid's state across postbacks, and the
                // paging handler does its own rebind.
                if (!IsPostBack)
                {
                    LoadData();
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion
        #region Gridview Grid_ManagerUser
        protected void grid_advertise_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            try
            {
                // With a DataSource assigned in code, the grid does not change pages on its own,
                // so it needs both the new PageIndex and a rebind.
                grid_ManagerUser.PageIndex = e.NewPageIndex;
                LoadData();
            }
            catch (Exception)
            {
            }
        }
        protected void grid_advertise_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                if (e.CommandName == "cmd_grandrole")
                {
                    var id = e.CommandArgument;
                    Response.Redirect("GrandRole.aspx?id="+id);
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion
        #region Method
        private void LoadData()
        {
            if (_cache["Employee"] == null)
            {
                var staffs = _staffController.GetStaffDataContracts();
                if (staffs.Any())
                {
                    var policy = new CacheItemPolicy
                    {
                        AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)
                    };
                    _cache.Set("Employee", staffs.ToList(), policy);
                }
            }
            var lststaff = (List<RelaxStaffDataContract>)_cache["Employee"];
            // Eight display columns are projected, and anonymous types compare by value. Distinct
            // therefore drops any row whose eight values all match an earlier one, such as two
            // entries that differ only in fields not projected.
            var details = (from s in lststaff
                           select new
                           {
                               s.Id,
                               s.Name,
                               s.Image,
                               s.Birthday,
                               s.Gender,
                               s.Identification,
                               s.Tel,
                               s.Ministry
                           }).Distinct();
            grid_ManagerUser.DataSource = details.ToList();
            grid_ManagerUser.DataBind();
        }
        private void Message(string str)
        {
            Response.Write("<script>alert('" + str + "');</script>");
        }
        #endregion
    }
}
