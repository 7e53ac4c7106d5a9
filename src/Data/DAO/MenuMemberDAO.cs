/*
 * Reads and writes menu-to-manager-member rows through one LINQ to SQL data context that lives as
 * long as the DAO instance. The query method joins these rows to login records to add a username
 * and returns a deferred query. Add, Update and Delete each push their changes with SubmitChanges
 * on that same context.
 */
using System;
using System.Linq;
using System.Web;
using Core.Contract.DataContract;
using www.Models;
using System.Data.Linq;

namespace Data.DAO
{
    public class MenuMemberDAO
    {
        private readonly RelaxDataContext _context = new RelaxDataContext();
        public IQueryable<RelaxMenuMemberDataContract> GetModulDataContracts()
        {
            var posts = _context.RelaxMenu_ManagerMembers;
            var Login = _context.RelaxLogins;
            // The inner join drops any row whose managermemberId matches no login id. The query
            // runs only when the caller enumerates it.
            var Contracts =
                (
                from v in posts
                join b in Login on v.managermemberId equals b.id
                select new RelaxMenuMemberDataContract()
                {
                    Id = Convert.ToInt32(v.id),
                    Active = Convert.ToInt32(v.active),
                    MemberId = Convert.ToInt32(v.managermemberId),
                    MenuId = Convert.ToInt32(v.menuId),
                    MemberName = b.username
                }
                ).Distinct();
            return Contracts;
        }
        public void Add(RelaxMenu_ManagerMember menuManagerMember)
        {
            _context.RelaxMenu_ManagerMembers.InsertOnSubmit(menuManagerMember);
            _context.SubmitChanges();
        }
        public void Update(RelaxMenu_ManagerMember menuManagerMember)
        {
            var posts = _context.RelaxMenu_ManagerMembers.Where(m => m.id.Equals(menuManagerMember.id));
            // If no row has this id, nothing is changed or submitted. Only active, menuId and
            // managermemberId are copied onto the stored row.
            if (posts.Any())
            {
                var oPost = posts.FirstOrDefault();
                if (oPost != null)
                {
                    oPost.active = menuManagerMember.active;
                    oPost.menuId = menuManagerMember.menuId;
                    oPost.managermemberId = menuManagerMember.managermemberId;
                    _context.SubmitChanges();
                }
            }
        }
        public void Delete(long iId)
        {
            var posts = _context.RelaxMenu_ManagerMembers.Where(m => m.id.Equals(iId));
            // A missing id is a silent no-op.
            if (posts.Any())
            {
                _context.RelaxMenu_ManagerMembers.DeleteOnSubmit(posts.FirstOrDefault());
                _context.SubmitChanges();
            }
        }
    }
}
