/*
 * Admin page for meme images of the kind the controller calls RagcomicMeme. The full list is kept
 * in the shared memory cache under "Meme" and filtered by the selected type for the grid. Records
 * can be inserted, edited, deleted singly or by checkbox, and have their Active flag toggled.
 * Insert mode and the edited id live in Session through _insert and _id, and the two panels switch
 * between grid and form. Each change goes to the controller first. Only on success is the cached
 * list changed in place and re-set, and the image files under the site root saved or deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;
using System.Web.UI;
using System.Web.UI.WebControls;
using Controllerss;
using Core.Contract.DataContract;
using www.Controllers;

namespace www.Admin
{
    public partial class RageComic1 : Page
    {
        private readonly RageComic_MemeController _rageComicMemeController = new RageComic_MemeController();
        /// <summary>
        /// The "Meme" list is one object shared by all users, so changing it in place is seen by
        /// every request at once.
        /// </summary>
        private readonly ObjectCache _cache = MemoryCache.Default;

        /// <summary>
        /// Static, but backed by Session, so each user keeps their own insert mode and edited
        /// record. A missing key reads as false or 0.
        /// </summary>
        private static bool _insert
        {
            get { var value = System.Web.HttpContext.Current.Session["RageComic1._insert"]; return value is bool && (bool)value; }
            set { System.Web.HttpContext.Current.Session["RageComic1._insert"] = value; }
        }
        private static int _id
        {
            get { return Convert.ToInt32(System.Web.HttpContext.Current.Session["RageComic1._id"]); }
            set { System.Web.HttpContext.Current.Session["RageComic1._id"] = value; }
        }

        #region <<-- Override Page -->>

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Only the first load binds here; postbacks keep the grid from view state, and
                // handlers call LoadData themselves.
                if(!IsPostBack) LoadData();
            }
                #region <<-- Catch Exception -->>
            catch (Exception)
            {
            }
                #endregion
        }

        #endregion

        #region <<-- Event Controls -->>

        /// <summary>
        /// Rebinds the grid to the newly chosen type without resetting PageIndex.
        /// </summary>
        protected void ddlTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                LoadData();
            }
                #region <<-- Catch Exception -->>
            catch (Exception)
            {
            }
                #endregion
        }


        protected void lbtinsert_Click(object sender, EventArgs e)
        {
            try
            {
                // SaveData reads _insert to pick its add branch.
                _insert = true;
                _id = 0;

                pnviews.Visible = false;
                pncontrols.Visible = true;
            }
                #region <<-- Catch Exception -->>
            catch (Exception)
            {
            }
                #endregion
        }

        protected void lbtdel_Click(object sender, EventArgs e)
        {
            try
            {
                // Rows holds only the grid's current page, so only checked rows on that page are
                // deleted.
                if (grid_Ragecomic.Rows.Count > 0)
                {
                    var lid = new List<long>();

                    for (var i = 0; i < grid_Ragecomic.Rows.Count; i++)
                    {
                        var chkselect = (CheckBox) grid_Ragecomic.Rows[i].FindControl("chkselect");

                        if (chkselect.Checked)
                        {
                            var id = ((Label) grid_Ragecomic.Rows[i].FindControl("lblId")).Text;
                            // Empty or non-positive ids are skipped; a non-numeric label throws,
                            // and the empty catch swallows it.
                            if (!string.IsNullOrEmpty(id) && Convert.ToInt32(id) > 0) lid.Add(Convert.ToInt32(id));
                        }
                    }

                    if (lid.Any())
                    {
                        // The database delete runs before the cache and files are touched; its
                        // outcome is not checked.
                        Delete(lid);

                        // If the cache entry has expired, this is an empty list and the loop below
                        // removes no files.
                        var ragecomics = (List<RelaxRagcomicMemeDataContract>)_cache["Meme"] ?? new List<RelaxRagcomicMemeDataContract>();

                        foreach (var id in lid)
                        {
                            var ragecomic = ragecomics.FirstOrDefault(p => p.Id == id);
                            if (ragecomic == null) continue;
                            
                            // Image holds a path relative to the site root, so "~/" plus it maps
                            // to the file on disk.
                            Utilities.DeleteFile(Server.MapPath("~/" + ragecomic.Image));
                            ragecomics.Remove(ragecomic);
                        }

                        
                        // Setting the same list again restarts its 27-hour expiry.
                        _cache.Set("Meme", ragecomics, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });

                        // The count is of ids sent to Delete, not of cached records found; the
                        // grid is not rebound here.
                        Message("Có " + lid.Count + " bản ghi xóa thành công.");
                    }
                }
            }
                #region <<-- Catch Exception -->>
            catch (Exception)
            {
            }
                #endregion
        }

        protected void lbtrefresh_Click(object sender, EventArgs e)
        {
            try
            {
                LoadData();
            }
                #region <<-- Catch Exception -->>
            catch (Exception)
            {
            }
                #endregion
        }

        protected void lbtsave_Click(object sender, EventArgs e)
        {
            try
            {
                SaveData();
            }
                #region <<-- Catch Exception -->>
            catch (Exception)
            {
            }
                #endregion
        }

        protected void lbtdonew_Click(object sender, EventArgs e)
        {
            try
            {
                Donew();
            }
                #region <<-- Catch Exception -->>
            catch (Exception)
            {
            }
                #endregion
        }

        protected void lbtback_Click(object sender, EventArgs e)
        {
            try
            {
                Back();
            }
                #region <<-- Catch Exception -->>
            catch (Exception)
            {
            }
                #endregion
        }

        #endregion

        #region <<-- Grid -->>

        protected void grid_Ragecomic_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // Parsed before the switch, so any command with a non-numeric argument throws into
                // the empty catch.
                var id = Convert.ToInt32(e.CommandArgument);

                var listMeme = (List<RelaxRagcomicMemeDataContract>) _cache["Meme"] ?? new List<RelaxRagcomicMemeDataContract>();

                switch (e.CommandName)
                {
                    case "cmd_edit":
                        var meme = listMeme.FirstOrDefault(p => p.Id == id);
                        if (meme == null)
                        {
                            Message("Không có bản ghi nào được sửa.");
                            break;
                        }

                        // Fills the form from the cached record; SaveData's edit branch later
                        // reads these controls and _id.
                        ddlType.Value = meme.Type.ToString();
                        chkactive.Checked = meme.Active == 1;

                        _id = id;
                        pncontrols.Visible = true;
                        pnviews.Visible = false;
                        break;
                    case "cmd_delete":
                        var deleted = listMeme.FirstOrDefault(p => p.Id == id);
                        if (deleted == null)
                        {
                            Message("Không có bản ghi nào được xóa.");
                            break;
                        }

                        // The list is the cached object, so removing the record below updates the
                        // cache without a Set before LoadData rebinds.
                        Delete(id);

                        Utilities.DeleteFile(Server.MapPath("~/" + deleted.Image));

                        listMeme.Remove(deleted);

                        LoadData();
                        break;
                    case "cmd_active":
                        var toggled = listMeme.FirstOrDefault(p => p.Id == id);

                        if (toggled != null)
                        {
                            // Update is sent a copy with the flag switched; the cached meme, which
                            // every request reads, changes only once Update has succeeded.
                            if (_rageComicMemeController.Update(new RelaxRagcomicMemeDataContract { Id = toggled.Id, Image = toggled.Image, Type = toggled.Type, Active = toggled.Active == 1 ? 0 : 1 }))
                                toggled.Active = toggled.Active == 1 ? 0 : 1;
                        }
                        break;
                }
            }
                #region <<-- Catch Exception -->>
            catch (Exception)
            {
            }
                #endregion
        }

        protected void grid_Ragecomic_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            try
            {
                // PageIndex has to be set before rebinding, or the grid shows the old page.
                grid_Ragecomic.PageIndex = e.NewPageIndex;
                LoadData();
            }
                #region <<-- Catch Exception -->>
            catch (Exception)
            {
            }
                #endregion
        }

        #endregion

        #region <<-- Method -->>

        private void LoadData()
        {
            // Uses the cached list, or loads and caches it; an empty result is not cached and an
            // empty list is bound instead.
            var ragcomics = (List<RelaxRagcomicMemeDataContract>) _cache["Meme"];
            if (ragcomics == null)
            {
                ragcomics = _rageComicMemeController.GetRagcomicMemeDataContracts().ToList();
                if (ragcomics.Any())
                {
                    var policy = new CacheItemPolicy {AbsoluteExpiration = DateTimeOffset.Now.AddHours(27)};
                    _cache.Set("Meme", ragcomics, policy);
                }
                else ragcomics = new List<RelaxRagcomicMemeDataContract>();
            }

            // Throws if the type dropdown value is not numeric. Anonymous types compare by value,
            // so Distinct drops rows whose four fields are all equal.
            var l = ragcomics.Where(p => p.Type == Convert.ToInt32(ddlTypes.SelectedValue))
                .Select(
                    c =>
                        new
                        {
                            c.Active, c.Id, c.Image, c.Type
                        }).Distinct();

            grid_Ragecomic.DataSource = l.ToList();
            grid_Ragecomic.DataBind();
        }

        private void SaveData()
        {
            var ragcomics = (List<RelaxRagcomicMemeDataContract>) _cache["Meme"] ?? new List<RelaxRagcomicMemeDataContract>();
            // A folder relative to the site root; it becomes both the stored Image and, via
            // MapPath, the disk path.
            var path = "Images/RagComic/";

            if (!_insert)
            {
                // Edit mode needs a record chosen by cmd_edit; 0 means none.
                if (_id <= 0)
                {
                    Message("Bạn phải chọn bản ghi cần sửa.");
                    return;
                }

                var meme = ragcomics.FirstOrDefault(p => p.Id == _id);
                if (meme == null) return;

                // With no upload the record keeps its current image path.
                if (string.IsNullOrEmpty(fufile.PostedFile.FileName)) path = meme.Image;
                else
                {
                    // The client's name without its folders, so the saved file stays in Images/RagComic.
                    var clientName = System.IO.Path.GetFileName(fufile.PostedFile.FileName);
                    // Extension includes the dot, e.g. ".png" for "cat.png".
                    var extension = new System.IO.FileInfo(clientName).Extension;
                    if (!PostConfide.IsImageFile(fufile.PostedFile, extension))
                    {
                        Message("Bạn phải chọn ảnh !");
                        return;
                    }
                    // Takes the text before the first occurrence of the extension: "cat.png" gives
                    // "cat".
                    var filename =
                        clientName.Substring(0,
                            clientName.IndexOf(extension, StringComparison.Ordinal));

                    // Built from the session StaffId and the current time down to Ticks, so two
                    // saves practically never produce the same name.
                    var name = Convert.ToString((Session["StaffId"])) + "_" + DateTime.Now.Year + "_" + DateTime.Now.Month +
                               "_" + DateTime.Now.Day + "_" + DateTime.Now.Hour + "_" + DateTime.Now.Minute + "_" +
                               DateTime.Now.Second + "_" + DateTime.Now.Ticks;

                    // Replace swaps every occurrence of the base name, so "cat.png" becomes the
                    // generated name plus ".png".
                    filename = clientName.Replace(filename, name);

                    path += filename;
                }

                var meme1 = new RelaxRagcomicMemeDataContract
                {
                    Id = _id,
                    Active = chkactive.Checked ? 1 : 0,
                    Image = path,
                    Type = Convert.ToInt32(ddlType.Value),
                };

                // The new file is saved and the old one deleted only after Update succeeds, so a
                // failed update leaves disk and cache as they were.
                if (_rageComicMemeController.Update(meme1))
                {
                    if (!string.IsNullOrEmpty(fufile.PostedFile.FileName))
                    {
                        fufile.PostedFile.SaveAs(Server.MapPath("~/" + path));
                        // Runs after SaveAs; the new name contains Ticks, so it differs from the
                        // old file being deleted.
                        Utilities.DeleteFile(Server.MapPath("~/" + meme.Image));
                    }
                    // Copies the saved values into the cached object so every request sees them.
                    meme.Image = meme1.Image;
                    meme.Active = meme1.Active;
                    meme.Type = meme1.Type;

                    _cache.Set("Meme", ragcomics, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });

                    // Clears the edit selection; _insert is left as it was.
                    _id = 0;

                    pncontrols.Visible = false;
                    pnviews.Visible = true;
                }
            }
            else
            {
                // A new record requires an uploaded file.
                if (string.IsNullOrEmpty(fufile.PostedFile.FileName))
                {
                    Message("Bạn phải chọn ảnh cần thêm");
                }
                else
                {
                    var extension = new System.IO.FileInfo(fufile.PostedFile.FileName).Extension;
                    if (!PostConfide.IsImageFile(fufile.PostedFile, extension))
                    {
                        Message("Bạn phải chọn ảnh !");
                        return;
                    }
                    // With StaffId 5 this gives "Images/RagComic/5_<ticks>.png"; the client's file
                    // name contributes only its extension.
                    path += Convert.ToString(Session["StaffId"]) + "_" + DateTime.Now.Ticks + extension;
                    var meme = new RelaxRagcomicMemeDataContract
                    {
                        Active = chkactive.Checked ? 1 : 0,
                        Image = path,
                        Type = Convert.ToInt32(ddlType.Value),
                    };

                    var id = _rageComicMemeController.Add(meme);
                    // Add returns the new id, and a positive id is taken as success; only then is
                    // the file written and the record cached with that id.
                    if (id > 0)
                    {
                        fufile.PostedFile.SaveAs(Server.MapPath("~/" + path));
                        meme.Id = id;
                        ragcomics.Add(meme);
                        _cache.Set("Meme", ragcomics, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.AddHours(27) });
                        // The form stays open so another image can be added straight away.
                        Message("1 bản ghi đã được thêm thành công.");
                    }
                }
            }
        }

        private void Donew()
        {
            // Only the Active checkbox is reset; the type and file inputs keep their values.
            chkactive.Checked = false;
        }

        private void Back()
        {
            // Leaves both insert and edit mode before returning to the grid.
            _insert = false;
            _id = 0;

            pncontrols.Visible = false;
            pnviews.Visible = true;

            LoadData();
        }

        private void Delete(List<long> lid)
        {
            _rageComicMemeController.Delete(lid);
        }

        private void Delete(long id)
        {
            // Wraps the single id in a one-element list for the same controller call.
            _rageComicMemeController.Delete(new List<long>{id});
        }

        private void Message(string str)
        {
            // Same script alert as Forget: the text is inserted verbatim and written ahead of the
            // page markup.
            Response.Write("<script>alert('" + str + "');</script>");
        }

        #endregion

    }
}
