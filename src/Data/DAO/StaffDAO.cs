/*
 * Reads and writes staff member rows through one LINQ to SQL data context that lives as long as
 * the DAO. The two query methods turn RelaxManagerMembers rows into RelaxStaffDataContract
 * objects. One of them joins RelaxLogins to add the login id and user name. Both return deferred
 * IQueryable results that hit the database only when enumerated. Add, Update and Delete each
 * change rows and call SubmitChanges at once, so each write is its own submit.
 */
using System;
using System.Linq;
using System.Web;
using www.Models;
using Core.Contract.DataContract;

namespace Data.DAO
{
    public class StaffDAO
    {
        /// <summary>
        /// Created with the object and shared by every method, so entities read through it stay
        /// tracked between calls. The returned queries stay bound to this context, so the DAO must
        /// still exist while they are enumerated.
        /// </summary>
        RelaxDataContext _context = new RelaxDataContext();

        /// <summary>
        /// The inner join means a member appears once per matching login row, and members with no
        /// login are left out. Distinct only drops rows that are equal in every projected field.
        /// For example, a member with two logins yields two contracts that differ in LoginId and
        /// UserName.
        /// </summary>
        public IQueryable<RelaxStaffDataContract> GetStaffDataContracts()
        {
            var iq = (from p in _context.RelaxManagerMembers
                      join l in _context.RelaxLogins on p.id equals l.Staffid
                      select new RelaxStaffDataContract()
                      {
                          Id = Convert.ToInt32(p.id),
                          Image = p.image,
                          Gender = Convert.ToInt32(p.gender),
                          Birthday = Convert.ToDateTime(p.birthday),
                          Identification = Convert.ToInt32(p.identification),
                          Tel = p.tel,
                          Degree = p.degree,
                          Ministry = p.ministry,
                          SalaryRatio = Convert.ToDouble(p.salaryratio),
                          Salary = Convert.ToDouble(p.salary),
                          Allowance = Convert.ToDouble(p.allowance),
                          Hometown = p.hometown,
                          DateBegin = Convert.ToDateTime(p.datebegin),
                          DateEnd = Convert.ToDateTime(p.dateend),
                          Email = p.email,
                          Active = Convert.ToInt32(p.active),
                          Name = p.name,
                          LoginId = Convert.ToInt32(l.id),
                          UserName = l.username
                      }).Distinct();
            return iq;
        }
       
        /// <summary>
        /// Same projection with no join, so every member row is returned, including those without a
        /// login. LoginId and UserName are not set here.
        /// </summary>
        public IQueryable<RelaxStaffDataContract> GetStaffDataContract()
        {
            var iq = from p in _context.RelaxManagerMembers
                     select new RelaxStaffDataContract()
                     {
                         Id = Convert.ToInt32(p.id),
                         Image = p.image,
                         Gender = Convert.ToInt32(p.gender),
                         Birthday = Convert.ToDateTime(p.birthday),
                         Identification = Convert.ToInt32(p.identification),
                         Tel = p.tel,
                         Degree = p.degree,
                         Ministry = p.ministry,
                         SalaryRatio = Convert.ToDouble(p.salaryratio),
                         Salary = Convert.ToDouble(p.salary),
                         Allowance = Convert.ToDouble(p.allowance),
                         Hometown = p.hometown,
                         DateBegin = Convert.ToDateTime(p.datebegin),
                         DateEnd = Convert.ToDateTime(p.dateend),
                         Email = p.email,
                         Active = Convert.ToInt32(p.active),
                         Name = p.name

                     };
            return iq;
        }

        /// <summary>
        /// The entity is inserted and submitted at once, and from then on it is tracked by this
        /// context.
        /// </summary>
        public void Add(RelaxManagerMember managerMember)
        {
            _context.RelaxManagerMembers.InsertOnSubmit(managerMember);
            _context.SubmitChanges();
        }

        public void Update(RelaxManagerMember staffRef)
        {
            // The lookup runs twice, once for Any and again for FirstOrDefault. If no row has the
            // id, the method does nothing.
            var dr = from m in _context.RelaxManagerMembers
                     where m.id == staffRef.id
                     select m;
            if (dr.Any())
            {
                RelaxManagerMember manager = dr.FirstOrDefault();
                if (manager!=null)
                {
                    // Copies every column except id onto the tracked row. staffRef itself is never
                    // attached, so only the tracked row's changes are submitted.
                    manager.active = staffRef.active;
                    manager.image = staffRef.image;
                    manager.gender = staffRef.gender;
                    manager.birthday = staffRef.birthday;
                    manager.identification = staffRef.identification;
                    manager.tel = staffRef.tel;
                    manager.degree = staffRef.degree;
                    manager.ministry = staffRef.ministry;
                    manager.salaryratio = staffRef.salaryratio;
                    manager.salary = staffRef.salary;
                    manager.allowance = staffRef.allowance;
                    manager.hometown = staffRef.hometown;
                    manager.datebegin = staffRef.datebegin;
                    manager.dateend = staffRef.dateend;
                    manager.email = staffRef.email;
                    manager.name = staffRef.name;
                    _context.SubmitChanges();
                }
            }
        }

        public void Delete(long iId)
        {
            // If no row matches iId, nothing is deleted and nothing is submitted.
            var dt = _context.RelaxManagerMembers.FirstOrDefault(m => m.id == iId);
                    if(dt != null)
                       { 
                              _context.RelaxManagerMembers.DeleteOnSubmit(dt);
                              _context.SubmitChanges();
                        }
        }
    }
}
