/*
 * Reads and writes category reference rows through a LINQ to SQL data context that each instance
 * creates for itself and keeps for its lifetime. The two read methods return deferred queries that
 * project rows into data contracts: one joins in the per-category value rows and the other uses
 * the reference row alone. Add, Update and Delete each submit their change at once. Update and
 * Delete first look the row up by id and do nothing when no row is found.
 */
using Core.Contract.DataContract;
using www.Models;
using System;
using System.Linq;

namespace Data.DAO
{
    public class CategoryRefDAO
    {
        private readonly RelaxDataContext _context;

        public CategoryRefDAO()
        {
            _context = new RelaxDataContext();
        }

        public IQueryable<RelaxCategoryDataContract> GetCategoryDataContracts()
        {
            // This is an inner join, so a category with no value row is left out. A category with
            // several value rows, such as one per language code, yields one contract per value
            // row. Distinct drops only rows whose projected fields all match.
            return (from c in _context.CATEGORY_REFs
                    join v in _context.CATEGORY_VALUEs on c.id equals v.categoryid
                    select new RelaxCategoryDataContract
                    {
                        Id = Convert.ToInt32(c.id),
                        Name = v.name,
                        Tag = v.tag,
                        Keyword = v.keyword,
                        Decription = v.decription,
                        Type = Convert.ToInt32(c.typeid),
                        Languagecode = Convert.ToInt32(v.languagecode),
                        Active = Convert.ToInt32(c.active),
                        Ord = Convert.ToInt32(c.ord)
                    }).Distinct();
        }

        public IQueryable<RelaxCategoryDataContract> GetCategoryDataContract()
        {
            // Fields that come from the value table, such as Name and Languagecode, stay at their
            // defaults here.
            return (from c in _context.CATEGORY_REFs
                    select new RelaxCategoryDataContract
                    {
                        Id = Convert.ToInt32(c.id),
                        Type = Convert.ToInt32(c.typeid),
                        Active = Convert.ToInt32(c.active),
                        Ord = Convert.ToInt32(c.ord)
                    });
        }

        public void Add(CATEGORY_REF category)
        {
            _context.CATEGORY_REFs.InsertOnSubmit(category);
            _context.SubmitChanges();
        }

        public void Update(CATEGORY_REF category)
        {
            var _category = (from c in _context.CATEGORY_REFs
                             where c.id == category.id
                             select c).FirstOrDefault();

            // An unknown id is ignored without error. Only ord, active and typeid are copied
            // below, so the other stored columns keep their values.
            if (_category == null) return;

            _category.ord = category.ord;
            _category.active = category.active;
            _category.typeid = category.typeid;

            _context.SubmitChanges();
        }

        public void Delete(long iId)
        {
            var _category = (from c in _context.CATEGORY_REFs
                            where c.id == iId
                            select c).FirstOrDefault();

            if (_category == null) return;

            _context.CATEGORY_REFs.DeleteOnSubmit(_category);
            _context.SubmitChanges();
        }
    }
}
