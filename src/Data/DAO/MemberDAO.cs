/*
 * Reads and writes member records through one LINQ to SQL context that the class creates and
 * keeps. The three query methods return deferred IQueryable projections, so SQL runs only when the
 * caller enumerates them, and the caller can still add filters or paging first. The member-only
 * query maps member rows alone; the two login queries inner-join members to their login rows. Add,
 * Update and Delete each call SubmitChanges at once. Because the context is shared, entities it
 * has loaded stay tracked across calls, and anything left pending is sent with the next submit.
 */
using System;
using System.Linq;
using www.Models;
using Core.Contract.DataContract;

namespace Data.DAO
{
    public class MemberDAO
    {
        //*** OBject RelaxDataContect
        private readonly RelaxDataContext _context = new RelaxDataContext();

        //*** Function GetMbDataContracts()
        public IQueryable<RelaxMemberDataContract> GetMbDataContracts()
        {
            // Null gender becomes 0 and null birthday becomes the current time, read when the
            // query runs. For example, a row with both null yields Gender 0 and a Birthday equal
            // to the moment of enumeration.
            IQueryable<RelaxMemberDataContract> entities =
                from c in _context.RelaxMembers
                select new RelaxMemberDataContract()
                {
                    // The Convert calls are translated into SQL casts, and a database null in
                    // active can fail at enumeration time rather than here.
                    Id = Convert.ToInt32(c.id),
                    Gender = Convert.ToInt32(c.gender ?? 0),
                    Birthday = Convert.ToDateTime(c.birthday ?? DateTime.Now),
                    Hometown = c.hometown,
                    Degree = c.degree,
                    Email = c.mail,
                    Tel = c.tel,
                    Image = c.image,
                    Active = Convert.ToInt32(c.active)
                };

            // Nothing has been executed yet, so the context must still be alive when the caller
            // enumerates the result.
            return entities;
        }
        //*** Function GetMemberDataContracts
        public IQueryable<RelaxLoginsDataContract> GetMemberDataContracts()
        {
            // The inner join drops members with no login row. A member with two logins appears
            // twice, once per login.
            IQueryable<RelaxLoginsDataContract> entities = from c in _context.RelaxMembers
                                                           join u in _context.RelaxLogins on c.id equals u.memberid
                                                           select new RelaxLoginsDataContract()
                                                           {
                                                               // Id is the login row's id and MemberId is the
                                                               // member's, so the two differ in meaning even when
                                                               // their values match.
                                                               Id = Convert.ToInt32(u.id),
                                                               MemberId = Convert.ToInt32(c.id),
                                                               MemberName = c.name,
                                                               UserName = u.username,
                                                               Password = u.password,
                                                               Gender = Convert.ToInt32(c.gender ?? 0),
                                                               Birthday = Convert.ToDateTime(c.birthday ?? DateTime.Now),
                                                               Hometown = c.hometown,
                                                               Degree = c.degree,
                                                               Email = c.mail,
                                                               Tel = c.tel,
                                                               Image = c.image,
                                                               Active = Convert.ToInt32(c.active)
                                                           };
            return entities;
        }
        //*** Function GetMemberDataContracts with User
        public IQueryable<RelaxLoginsDataContract> GetMemberDataContracts(string sUsername)
        {
            // The username test is composed into the join, so the database does the filtering and
            // no logins are loaded into memory.
            IQueryable<RelaxLogin> loginquery = _context.RelaxLogins.Where(l => l.username == sUsername);
            IQueryable<RelaxLoginsDataContract> entities = from c in _context.RelaxMembers
                                                           join u in loginquery on c.id equals u.memberid
                                                           select new RelaxLoginsDataContract()
                                                           {
                                                               Id = Convert.ToInt32(u.id),
                                                               MemberId = Convert.ToInt32(c.id),
                                                               MemberName = c.name,
                                                               UserName = u.username,
                                                               Password = u.password,
                                                               Gender = Convert.ToInt32(c.gender ?? 0),
                                                               Birthday = Convert.ToDateTime(c.birthday ?? DateTime.Now),
                                                               Hometown = c.hometown,
                                                               Degree = c.degree,
                                                               Email = c.mail,
                                                               Tel = c.tel,
                                                               Image = c.image,
                                                               Active = Convert.ToInt32(c.active)
                                                           };
            // An unknown username gives an empty sequence rather than null.
            return entities;
        }
        //*** Function Add
        public void Add(RelaxMember member)
        {
            // InsertOnSubmit only stages the row; the next line writes it.
            _context.RelaxMembers.InsertOnSubmit(member);
            _context.SubmitChanges();
        }
        //*** Function Update
        public void Update(RelaxMember member)
        {
            // Update looks up the stored row by id and copies fields onto that tracked entity; the
            // passed-in object is never attached itself.
            IQueryable<RelaxMember> memberquery = _context.RelaxMembers.Where(c => c.id == member.id);
            // Any and FirstOrDefault each send a query. When no row has this id, nothing is
            // submitted and no error is raised.
            if (memberquery.Any())
            {
                RelaxMember membernew = memberquery.FirstOrDefault();
                if (membernew != null)
                {
                    // Only these nine columns are copied, and id is never changed. Any other
                    // column keeps its stored value.
                    membernew.name = member.name;
                    membernew.gender = member.gender;
                    membernew.hometown = member.hometown;
                    membernew.birthday = member.birthday;
                    membernew.degree = member.degree;
                    membernew.mail = member.mail;
                    membernew.tel = member.tel;
                    membernew.image = member.image;
                    membernew.active = member.active;
                }
                // The context's change tracking sends only the columns whose values actually
                // changed.
                _context.SubmitChanges();
            }
        }
        //*** Function Delete
        public void Delete(long sId)
        {
            IQueryable<RelaxMember> memberquery = _context.RelaxMembers.Where(c => c.id == sId);
            // An id with no matching row makes Delete a silent no-op.
            if (memberquery.Any())
            {
                _context.RelaxMembers.DeleteOnSubmit(memberquery.FirstOrDefault());
                _context.SubmitChanges();
            }
        }
    }
}
