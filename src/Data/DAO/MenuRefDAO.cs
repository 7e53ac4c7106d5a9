/*
 * Reads and writes menu records through a LINQ to SQL data context kept in a field. GetAllMenu
 * inner-joins each MENU_REF row with its MENU_VALUE rows, so a menu yields one result per value
 * row, for example one per language, and a menu with no value row is left out. GetMenuId projects
 * only the reference columns. Both return deferred queries that run against the same context when
 * enumerated. Add, Update and Delete each submit their change at once.
 */
using Core.Contract.DataContract;
using System;
using System.Linq;
using System.Web;
using www.Models;

namespace Data.DAO
{
    public class MenuRefDAO
    {

        /// <summary>
        /// Every method of an instance shares this context, so the queries returned by the Get
        /// methods need it alive until they are enumerated.
        /// </summary>
        private RelaxDataContext _context = new RelaxDataContext();
        public IQueryable<RelaxMenuDataContract> GetAllMenu()
        {
            IQueryable<RelaxMenuDataContract> _list = _context.MENU_REFs
                 .Join(_context.MENU_VALUEs, m => m.id, v => v.menuid, (m, v) => new RelaxMenuDataContract
                 {
                     Id = Convert.ToInt32(m.id),
                     Active = Convert.ToInt32(m.active ?? 0),
                     Decription = v.decription,
                     Keyword = v.keyword,
                     Link = m.link,
                     Name = v.name,
                     Tag = v.tag,
                     Ord = Convert.ToInt32(m.ord ?? 0),
                     Parent = m.parent,
                     CategoryId = Convert.ToInt32(m.categoryid ?? 0),
                     Target = m.target,
                     Type = Convert.ToInt32(m.type ?? 0),
                     Languagecode = Convert.ToInt32(v.languagecode)
                 });
            return _list;
        }

        public IQueryable<RelaxMenuDataContract> GetMenuId()
        {
            IQueryable<RelaxMenuDataContract> _list = _context.MENU_REFs
                .Select(m =>
                    new RelaxMenuDataContract
                    {
                        Id = Convert.ToInt32(m.id),
                        Active = Convert.ToInt32(m.active),
                        Ord = Convert.ToInt32(m.ord),
                        Parent = m.parent,
                        CategoryId = Convert.ToInt32(m.categoryid ?? 0),
                        Target = m.target,
                        Type = Convert.ToInt32(m.type)
                    }
                );
            return _list;
        }

        public void Add(MENU_REF menu)
        {
            _context.MENU_REFs.InsertOnSubmit(menu);
            _context.SubmitChanges();
        }

        public void Update(MENU_REF menuRef)
        {
            // The record is looked up by id; an id with no matching row leaves the database
            // untouched.
            var _query = _context.MENU_REFs.Where(m => m.id == menuRef.id);

            if (_query.Any())
            {
                var _up = _query.FirstOrDefault();
                if (_up != null)
                {
                    // Only these reference columns are copied onto the tracked row; the id itself
                    // is never changed.
                    _up.active = menuRef.active;
                    _up.link = menuRef.link;
                    _up.target = menuRef.target;
                    _up.categoryid = menuRef.categoryid;
                    _up.ord = menuRef.ord;
                    _up.parent = menuRef.parent;
                    _up.type = menuRef.type;

                    _context.SubmitChanges();
                }
            }
        }

        public void Delete(long iId)
        {
            var _query = _context.MENU_REFs.Where(m => m.id == iId);
            // An unknown id makes Delete do nothing rather than fail.
            if (_query.Any())
            {
                _context.MENU_REFs.DeleteOnSubmit(_query.FirstOrDefault());
                _context.SubmitChanges();
            }
        }

    }
}
