/*
 * Reads and writes video reference rows through one LINQ to SQL data context that each instance
 * holds. The two query methods return deferred IQueryables of RelaxVideoDataContract, so any
 * filtering a caller adds becomes part of the SQL before it runs. One query joins the video value
 * and login tables; the other reads only the reference table. The write methods look up or attach
 * tracked entities and commit at once with SubmitChanges, so each call is its own database round
 * trip.
 */
using System;
using System.Linq;
using System.Data.Linq;
using www.Models;
using www.Core.Contract.DataContract;

namespace www.Data.DAO
{
    public class VideoRefDAO
    {
      
        /// <summary>
        /// The context lives as long as this DAO, so entities loaded by one method stay tracked,
        /// and a later SubmitChanges also sends any changes still pending on them.
        /// </summary>
        RelaxDataContext _context = new RelaxDataContext() ;
	  
	    public  IQueryable<RelaxVideoDataContract> GetVideoDataContracts()
        {

            // Inner joins drop any reference that has no value row or no matching login. A
            // reference with several value rows, such as one per languagecode, yields one contract
            // per row, and Distinct removes only rows that match in every projected field.
            var query = (from t in _context.VIDEO_REFs
                         join v in _context.VIDEO_VALUEs on t.id equals v.videoid
                         join l in _context.RelaxLogins on t.userId equals l.id
                         select new RelaxVideoDataContract
                         {
                             
                             Id = Convert.ToInt32(t.id),
                             Name = v.name,
                             Tag =v.tag,
                             Active =Convert.ToInt32(t.active),
                             Date = Convert.ToDateTime(t.date ?? DateTime.Now),
                             Priority =Convert.ToInt32(t.priority??0),
                             CategoryId =Convert.ToInt32(t.categoryId??0),
                             View =  Convert.ToInt32(t.view??0),
                             Userid =Convert.ToInt32(t.userId??0),
                             UserName = l.displayname,
                             IsDefault = Convert.ToInt32( t.isdefault??0),
                             Code = v.link,
                             Languagecode = Convert.ToInt32(v.languagecode),
                             Report =Convert.ToInt32( v.report??0),
                             UserBrower =Convert.ToInt32(t.userbrower??0),
                             Image = v.image,
                             Like = Convert.ToInt32(v.like ??0)
                         }).Distinct();

            return query;
        }
        public IQueryable<RelaxVideoDataContract> GetVideoDataContract()
        {

            // This is the same projection without the joins, so Name, Tag, Code, Image and
            // UserName keep their default values.
            var query = (from t in _context.VIDEO_REFs
                         select new RelaxVideoDataContract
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

            return query;
        }
        public void Add(VIDEO_REF videoRef)
        {
            _context.VIDEO_REFs.InsertOnSubmit(videoRef);
            _context.SubmitChanges();
        }

        public void Update(VIDEO_REF videoRef)
        {
            // Only the columns listed below are copied, and view is left as it is. If no row has
            // the id, nothing is saved and no error is raised.
            VIDEO_REF vRef = _context.VIDEO_REFs.FirstOrDefault(p => p.id == videoRef.id);
            if (vRef != null)
            {
                vRef.priority = videoRef.priority;
                vRef.active = videoRef.active;
                vRef.isdefault = videoRef.isdefault;
                vRef.categoryId = videoRef.categoryId;
                vRef.userId = videoRef.userId;
                vRef.userbrower = videoRef.userbrower;
                vRef.date = videoRef.date;
                _context.SubmitChanges();
            }
        }

        public void UpdateView(long id)
        {
            VIDEO_REF vRef = _context.VIDEO_REFs.FirstOrDefault(p => p.id == id);
            if (vRef != null)
            {
                // A null view count is treated as 0, so the first view stores 1.
                vRef.view = (vRef.view ?? 0) + 1;
                _context.SubmitChanges();
            }
        } 

        public void Delete(long iId)
        {
            // An unknown id is ignored without error.
            VIDEO_REF vRef = _context.VIDEO_REFs.FirstOrDefault(p => p.id == iId);
            if (vRef != null)
            {
                _context.VIDEO_REFs.DeleteOnSubmit(vRef);
                _context.SubmitChanges();
            }
        }
    }
}
