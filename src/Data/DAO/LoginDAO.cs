/*
 * Reads and writes login rows through one LINQ to SQL data context that each instance creates and
 * keeps for its lifetime. The three query methods build deferred IQueryable projections into
 * RelaxLoginsDataContract, turning nullable columns into 0 so that callers get plain numbers. The
 * mutating methods load a row by id, change selected columns and call SubmitChanges right away. A
 * missing id makes each of them do nothing.
 */
using System;
using System.Linq;
using Core.Contract.DataContract;
using www.Models;

namespace Data.DAO
{
    public class LoginDAO
    {
        /// <summary>
        /// Every query and update in this class shares this one context, so returned queries only
        /// run while it is alive, and a SubmitChanges from any method also flushes other pending
        /// changes it tracks.
        /// </summary>
        private readonly RelaxDataContext _context = new RelaxDataContext();

        public IQueryable<RelaxLoginsDataContract> GetAllUser()
        {
            // The group join plus DefaultIfEmpty makes this a left outer join. A login with no
            // matching staff row, including one whose Staffid is null, is still returned, and its
            // Email comes back null from the SQL.
            IQueryable<RelaxLoginsDataContract> rList =
                from l in _context.RelaxLogins
                join s in _context.RelaxManagerMembers on l.Staffid equals s.id into staffs
                from s in staffs.DefaultIfEmpty()
                select new RelaxLoginsDataContract
                {
                    // Nullable counters and ids are coalesced before conversion. For example, a
                    // null countpost becomes 0 rather than failing the conversion.
                    Id = Convert.ToInt64(l.id),
                    Active = Convert.ToInt32(l.active),
                    MemberId = Convert.ToInt64((l.memberid ?? 0)),
                    UserName = l.username,
                    Password = l.password,
                    Email = s.email,
                    StaffId = Convert.ToInt64((l.Staffid??0)),
                    Role = Convert.ToInt32((l.role??0)),
                    DisplayName = l.displayname,
                    CountBrower = Convert.ToInt64((l.countbrower??0)),
                    CountDelete = Convert.ToInt64((l.countdelete??0)),
                    CountPost = Convert.ToInt64((l.countpost??0))
                };
            return rList;
        }

        public IQueryable<RelaxLoginsDataContract> GetAllClientUser()
        {
            // This is an inner join, so only logins whose memberid matches a member row are
            // returned. Logins with a null memberid drop out.
            IQueryable<RelaxLoginsDataContract> rList =
                from l in _context.RelaxLogins
                join m in _context.RelaxMembers on l.memberid equals m.id
                select new RelaxLoginsDataContract
                {
                    Id = Convert.ToInt64(l.id),
                    Active = Convert.ToInt32(l.active),
                    MemberId = Convert.ToInt64((l.memberid ?? 0)),
                    UserName = l.username,
                    Password = l.password,
                    Image = m.image,
                    MemberName = m.name,
                    Birthday = Convert.ToDateTime((m.birthday ?? DateTime.Now)),
                    Degree = m.degree,
                    Hometown = m.hometown,
                    Email = m.mail,
                    Tel = m.tel,
                    Gender = Convert.ToInt32((m.gender??0)),
                    Role = Convert.ToInt32((l.role??0)),
                    DisplayName = l.displayname,
                    CountBrower = Convert.ToInt64((l.countbrower??0)),
                    CountDelete = Convert.ToInt64((l.countdelete??0)),
                    CountPost = Convert.ToInt64((l.countpost??0))
                };
            return rList;
        }

        public IQueryable<RelaxLoginsDataContract> GetLoginsDataContracts(int iActive)
        {
            // The filter is an exact match on the active value. The projection leaves out the
            // staff and member fields, so those stay at their defaults.
            IQueryable<RelaxLoginsDataContract> rList =
                from l in _context.RelaxLogins.Where(n => n.active == iActive)
                select new RelaxLoginsDataContract
                {
                    Id = Convert.ToInt64(l.id),
                    Active = Convert.ToInt32(l.active),
                    MemberId = Convert.ToInt64((l.memberid ?? 0)),
                    UserName = l.username,
                    Password = l.password,
                    Role = Convert.ToInt32((l.role??0)),
                    DisplayName = l.displayname,
                    CountBrower = Convert.ToInt64((l.countbrower??0)),
                    CountDelete = Convert.ToInt64((l.countdelete??0)),
                    CountPost = Convert.ToInt64((l.countpost??0))
                };
            return rList;
        }

        public void Add(RelaxLogin login)
        {
            // InsertOnSubmit only queues the row. SubmitChanges is what writes it, so the insert
            // reaches the database before Add returns.
            _context.RelaxLogins.InsertOnSubmit(login);
            _context.SubmitChanges();
        }

        public void Update(RelaxLogin login)
        {
            // Only active, role and password are copied from the argument. Every other column of
            // the stored row is left untouched.
            IQueryable<RelaxLogin> rList = from l in _context.RelaxLogins where l.id == login.id select l;
            if (rList.Any())
            {
                var l = rList.FirstOrDefault();
                if (l != null)
                {
                    l.active = login.active;
                    l.role = login.role;
                    // An empty or null password means keep the existing one, so callers can change
                    // active or role without resending it.
                    if(!string.IsNullOrEmpty(login.password))
                        l.password = login.password;
                    _context.SubmitChanges();
                }
            }
        }

        public void UpdateDisplayName(RelaxLogin login)
        {
            RelaxLogin l = (from a in _context.RelaxLogins where a.id == login.id select a).FirstOrDefault();
            if (l != null)
            {
                // Unlike the password in Update, a null displayname is copied as is and clears the
                // stored value.
                l.displayname = login.displayname;
                _context.SubmitChanges();
            }
        }
        
        public void UpdateCountDelete(long id)
        {
            RelaxLogin l = (from a in _context.RelaxLogins where a.id == id select a).FirstOrDefault();
            if (l != null)
            {
                // A null counter counts as 0, so the first call stores 1. A stored 4 becomes 5.
                // The three counter methods follow the same load, increment and submit pattern.
                l.countdelete = (l.countdelete ?? 0) + 1;
                _context.SubmitChanges();
            }
        }

        public void UpdateCountPost(long id)
        {
            RelaxLogin l = (from a in _context.RelaxLogins where a.id == id select a).FirstOrDefault();
            if (l != null)
            {
                l.countpost = (l.countpost ?? 0) + 1;
                _context.SubmitChanges();
            }
        }

        public void UpdateCountBrower(long id)
        {
            RelaxLogin l = (from a in _context.RelaxLogins where a.id == id select a).FirstOrDefault();
            if (l != null)
            {
                l.countbrower = (l.countbrower ?? 0) + 1;
                _context.SubmitChanges();
            }
        }

        public void Delete(long sId)
        {
            IQueryable<RelaxLogin> rList =
                from l in _context.RelaxLogins where l.id == sId select l;
            if (rList.Any())
            {
                // The row is queued for deletion and removed on SubmitChanges. When no row has
                // this id, the Any check skips both calls and nothing happens.
                _context.RelaxLogins.DeleteOnSubmit(rList.FirstOrDefault());
                _context.SubmitChanges();
            }
        }
    }
}
