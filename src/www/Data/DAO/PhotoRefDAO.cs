/*
 * Reads and writes photo records through a LINQ to SQL context. One query joins each photo
 * reference row to its value rows and to the uploading login, and fills nullable columns with
 * defaults. A second query projects the reference row alone. Add, Update, UpdateView and Delete
 * each submit their change at once through the single context the instance holds, so tracked
 * entities carry over between calls on the same instance.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using www.Core.Contract.DataContract;
using www.Models;

namespace www.Data.DAO
{
    public class PhotoRefDAO
    {
        /// <summary>
        /// Every query and write on this instance goes through this one context, so its change
        /// tracking spans all calls.
        /// </summary>
        private RelaxDataContext _context = new RelaxDataContext();

        public IQueryable<RelaxPhotoDataContract> GetPhotoDataContracts()
        {
            // These are inner joins, so a photo with no value row, or whose userId matches no
            // login, is dropped. A photo with several value rows yields one contract per row. Null
            // columns become 0 and a null date becomes the current time. Distinct removes only
            // fully identical projections, then results are sorted by ascending priority.
            return _context.PHOTO_REFs.Join(_context.PHOTO_VALUEs, t => t.id, v => v.photoid, (t, v) => new { t = t, v = v }).Join(_context.RelaxLogins, h => h.t.userId, l => l.id, (x, l) =>
                  new RelaxPhotoDataContract
                  {
                      Id = Convert.ToInt32(x.t.id),
                      Name = x.v.name,
                      Tag = x.v.tag,
                      Active = Convert.ToInt32(x.t.active),
                      Date = Convert.ToDateTime(x.t.date ?? DateTime.Now),
                      Priority = Convert.ToInt32(x.t.priority ?? 0),
                      CategoryId = Convert.ToInt32(x.t.categoryId ?? 0),
                      View = Convert.ToInt32(x.t.view ?? 0),
                      Userid = Convert.ToInt32(x.t.userId ?? 0),
                      UserName = l.displayname,
                      IsDefault = Convert.ToInt32(x.t.isdefault ?? 0),
                      Detail = HttpUtility.HtmlDecode(x.v.detail),
                      Image = x.v.image,
                      Languagecode = Convert.ToInt32(x.v.languagecode),
                      Report = Convert.ToInt32(x.v.report ?? 0),
                      UserBrower = Convert.ToInt32(x.t.userbrower ?? 0),
                      Type = Convert.ToInt32(x.t.type ?? 0),
                      Like = Convert.ToInt32(x.v.like),
                  }).Distinct().OrderBy(d => d.Priority);
        }



        public IQueryable<RelaxPhotoDataContract> GetPhotoDataContract()
        {
            // Without the joins, Name, Tag, Detail, Image, UserName and the other value fields
            // stay unset, and no ordering is applied.
            return _context.PHOTO_REFs.Select(t => new RelaxPhotoDataContract
            {
                Id = Convert.ToInt32(t.id),
                Active = Convert.ToInt32(t.active),
                Date = Convert.ToDateTime(t.date ?? DateTime.Now),
                Priority = Convert.ToInt32(t.priority ?? 0),
                CategoryId = Convert.ToInt32(t.categoryId ?? 0),
                View = Convert.ToInt32(t.view ?? 0),
                Userid = Convert.ToInt32(t.userId ?? 0),
                IsDefault = Convert.ToInt32(t.isdefault ?? 0),
            });
        }
        public void Add(PHOTO_REF photoRef)
        {
            _context.PHOTO_REFs.InsertOnSubmit(photoRef);
            _context.SubmitChanges();
        }
        public void Update(PHOTO_REF photoRef)
        {
            // Only these six columns are copied, so date, view and userId keep their stored
            // values. An unknown id is ignored without error.
            var entity = _context.PHOTO_REFs.FirstOrDefault(p => p.id == photoRef.id);
            if (entity != null)
            {
                entity.priority = photoRef.priority;
                entity.active = photoRef.active;
                entity.isdefault = photoRef.isdefault;
                entity.categoryId = photoRef.categoryId;
                entity.userbrower = photoRef.userbrower;
                entity.type = photoRef.type;
                _context.SubmitChanges();
            }
        }
        public void UpdateView(long id)
        {
            var entity = _context.PHOTO_REFs.FirstOrDefault(p => p.id == id);
            if (entity != null)
            {
                // Read-then-write through the same context, so two requests counting the same
                // photo at once can lose a view. A null view counts from 0.
                entity.view = (entity.view ?? 0) + 1;
                _context.SubmitChanges();
            }
        }
        public void Delete(long iId)
        {
            // A missing id leaves the table unchanged and raises no error.
            var entity = _context.PHOTO_REFs.FirstOrDefault(p => p.id == iId);
            if (entity != null)
            {
                _context.PHOTO_REFs.DeleteOnSubmit(entity);
                _context.SubmitChanges();
            }
        }
    }
}
