/*
 * Reads and writes story rows through a LINQ to SQL data context. The read methods return deferred
 * queries that project story rows, either joined with their text rows and the author's login or on
 * their own, into RelaxStoryDataContract objects. The write methods find a row by id, change, add
 * or remove it, and submit at once. Every method shares the one context created with the instance.
 */
using System;
using System.Linq;
using www.Models;
using Core.Contract.DataContract;
namespace Data.DAO
{
    public class StoryRefDAO
    {
        /// <summary>
        /// The context tracks each entity it loads, so a SubmitChanges call in any write method
        /// flushes every pending change on it, not only the one just made.
        /// </summary>
        private RelaxDataContext _context = new RelaxDataContext();
        public IQueryable<RelaxStoryDataContract> GetStoryDataContracts()
        {
            // Both joins are inner joins: a story appears once per matching text row, and is
            // dropped if it has no text row or its userId matches no login. Distinct then removes
            // only rows equal in every projected field.
            return (from c in _context.NEWS_REFs
                   join v in _context.NEWS_VALUEs on c.id equals v.newid
                   join l in _context.RelaxLogins on c.userId equals l.id
                   select new RelaxStoryDataContract
                   {
                       Id= Convert.ToInt32(c.id),
                       Image = c.image,
                       Date = Convert.ToDateTime(c.date),
                       Priority = Convert.ToInt32(c.priority),
                       CategoryId = Convert.ToInt32(c.categoryId),
                       Active = Convert.ToInt32(c.active),
                       IsDefault = Convert.ToInt32(c.isdefault),
                       Name = v.name,
                       Tag = v.tag,
                       Keyword = v.keyword,
                       Decription = v.decription,
                       Detail = v.detail,
                       View = Convert.ToInt32(c.view??0),
                       Userid = Convert.ToInt32(c.userId??0),
                       UserName = l.displayname,
                       Languagecode = Convert.ToInt32(v.languagecode),
                       Report = Convert.ToInt32(v.report??0),
                       UserBrower = Convert.ToInt32(c.userbrower??0),
                       Like = Convert.ToInt32(v.like??0)
                   }).Distinct();
        }
        /// <summary>
        /// The stories with their texts, as GetStoryDataContracts gives them.
        /// </summary>
        public IQueryable<RelaxStoryDataContract> GetStoryDataContract()
        {
            return GetStoryDataContracts();
        }
        public IQueryable<RelaxStoryDataContract> GetStoryId()
        {
            // There is no join here, so stories without text or login are still returned, with the
            // text and user fields left unset.
            return from c in _context.NEWS_REFs
                   select new RelaxStoryDataContract
                   {
                       Id = Convert.ToInt32(c.id),
                       Image = c.image,
                       Date = Convert.ToDateTime(c.date),
                       Priority = Convert.ToInt32(c.priority),
                       CategoryId = Convert.ToInt32(c.categoryId),
                       Active = Convert.ToInt32(c.active),
                       IsDefault = Convert.ToInt32(c.isdefault),
                       View = Convert.ToInt32(c.view??0),
                       Userid = Convert.ToInt32(c.userId ?? 0),
                   };
        }
        public void Add(NEWS_REF story)
        {
            _context.NEWS_REFs.InsertOnSubmit(story);
            // The insert runs immediately, and the passed object is tracked by this context from
            // then on.
            _context.SubmitChanges();
        }
        public void Update(NEWS_REF story)
        {
            // An unknown id does nothing and raises no error. The view field is not copied, so
            // counts kept by UpdateView survive an update.
            var oldStory = _context.NEWS_REFs.FirstOrDefault(c => c.id == story.id);
            if (oldStory != null)
            {
                oldStory.date = story.date;
                oldStory.priority = story.priority;
                oldStory.image = story.image;
                oldStory.categoryId = story.categoryId;
                oldStory.active = story.active;
                oldStory.isdefault = story.isdefault;
                oldStory.userId = story.userId;
                oldStory.userbrower = story.userbrower;

                _context.SubmitChanges();
            }
        }
        public void UpdateView(long id)
        {
            // The count is read, increased and written back; a stored view of 4 becomes 5.
            var oldStory = _context.NEWS_REFs.FirstOrDefault(p => p.id == id);
            if (oldStory != null)
            {
                // A null view counts from 0.
                oldStory.view = (oldStory.view ?? 0) + 1;
                _context.SubmitChanges();
            }
        }
        public void Delete(long iId)
        {
            // A missing id is ignored, so deleting twice is harmless.
            var story = _context.NEWS_REFs.FirstOrDefault(c => c.id == iId);
            if (story != null)
            {
                _context.NEWS_REFs.DeleteOnSubmit(story);
                _context.SubmitChanges();
            }
        }
    }
}
