/*
 * Builds the admin sidebar for the signed-in staff member from two lists held in the process-wide
 * MemoryCache. Page_Load fills the Menu and StaffMenu entries from their controllers when they are
 * absent. LoadMenu, called later from the markup, filters both lists and joins them. It then emits
 * only the active language-1 menu links assigned to this staff member.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;
using Core.Contract.DataContract;
using Controllerss;
using www.Core.Entity.Data;

namespace www.Admin.ucControl
{
    public partial class Sidebars : System.Web.UI.UserControl
    {
        #region ========== Private ==========
        /// <summary>
        /// MemoryCache.Default is shared by every request and control in the process, so one load
        /// serves all users until the entries expire.
        /// </summary>
        private readonly ObjectCache _cache = MemoryCache.Default;

        private readonly MenuController _menuController = new MenuController();
        private readonly MenuMemberController _menuMemberController = new MenuMemberController();
        #endregion ========== Private ==========
        #region ========== Perform Events of ==========

        protected void Page_Load(object sender, EventArgs e)
        {
            // Only a non-empty result is cached; an empty query leaves the key unset, so the next
            // load queries again.
            if (_cache["Menu"] == null)
            {
                var menus = _menuController.GetMenuDataContracts();
                if (menus.Any())
                {
                    // Absolute expiry 27 hours from the moment of caching, not sliding.
                    var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                    _cache.Set("Menu", menus.ToList(), policy);
                }
            }
            if (_cache["StaffMenu"] == null)
            {
                var menuuserType = _menuMemberController.GetMenuMemberDataContracts();
                if (menuuserType.Any())
                {
                    var policy = new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) };
                    _cache.Set("StaffMenu", menuuserType.ToList(), policy);
                }
            }
        }

        #endregion ========== Perform Events of ==========

        #region ========== Functions of ==========

        /// <summary>
        /// Returns null when either cache entry is missing, and an empty string when no menu
        /// matches.
        /// </summary>
        protected string LoadMenu()
        {
            string ul = "";
            var menu = (List<RelaxMenuDataContract>)_cache["Menu"];
            var userType = (List<RelaxMenuMemberDataContract>)_cache["StaffMenu"];

            if (menu == null || userType == null)
                return null;
            var cachemenu = (from m in menu
                             where m.Active == (int)ActiveType.Actived && m.Languagecode == 1
                             select m).ToList();
            // Convert.ToInt32 of a missing StaffId session value yields 0, so only rows with
            // MemberId 0 would match.
            var cacheUserType = (from m in userType
                                 where m.MemberId == Convert.ToInt32(Session["StaffId"]) && m.Active == (int)ActiveType.Actived
                                 select m).ToList();

            // The join keeps menu order and emits one row per matching assignment, so a menu
            // linked twice for the same member appears twice. The new objects copy only the listed
            // fields.
            var cachemenuUserType = (from m in cachemenu
                                     join s in cacheUserType on m.Id equals s.MenuId
                                     select new RelaxMenuDataContract
                                     {
                                         Id = m.Id,
                                         Name = m.Name,
                                         Tag = m.Tag,
                                         Keyword = m.Keyword,
                                         Decription = m.Decription,
                                         Parent = m.Parent,
                                         CategoryId = m.CategoryId,
                                         Type = m.Type,
                                         Link = m.Link,
                                         Target = m.Target,
                                         Ord = m.Ord,
                                         Active = m.Active
                                     }).ToList();

            if (cachemenuUserType.Any())
            {
                ul = "<ul class=\"modul\">";
                foreach (var cache in cachemenuUserType)
                {
                    // Each link is made relative to the parent folder; for example, a Link of
                    // Admin/News.aspx becomes href='../Admin/News.aspx'.
                    ul += "<li><a href='../" + cache.Link + "' title='" + cache.Name + "' target='" + cache.Target + "'>" + cache.Name + "</a></li>";
                }
                ul += "</ul>";
            }    
            return ul;
        }

        #endregion ========== Functions of ==========
    }
}
