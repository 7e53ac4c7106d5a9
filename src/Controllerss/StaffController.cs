/*
 * Maintains staff records by copying contract fields onto an entity and passing it to the staff
 * data layer. The fields cover personal details, ministry, salary ratio, salary, allowance, start
 * and end dates, image and e-mail. Add and Update map the same fields, and Update also carries the
 * id. Each method runs in its own TransactionScope, completed after the data-layer calls return.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using www.Models;
using System.Transactions;
using Core.Contract.DataContract;
using Data.BO;
namespace Controllerss
{
    public class StaffController
    {
        private readonly StaffBO _staffBo = new StaffBO();
        #region Retrieve

        /// <summary>
        /// Returns the query built by the staff data layer; the scope is completed before
        /// returning.
        /// </summary>
        public IQueryable<RelaxStaffDataContract> GetStaffDataContracts()
        {
            using (var transactionScope =new  TransactionScope())
            {
                IQueryable<RelaxStaffDataContract> rlts = _staffBo.GetStaffDataContracts();
                transactionScope.Complete();
                return rlts;
            }
        }
        #endregion
        #region Add,Update,Delete
        /// <summary>
        /// Returns the id read back from the entity after Add. It is converted with
        /// Convert.ToInt32, which throws OverflowException outside the Int32 range.
        /// </summary>
        public long Add(RelaxStaffDataContract staffDataContract)
        {
            using (var transactionScope =new  TransactionScope())
            {
                int i = 0;
                RelaxManagerMember rel_Staff = new RelaxManagerMember()
                {
                    name = staffDataContract.Name,
                    gender = staffDataContract.Gender,
                    birthday = staffDataContract.Birthday,
                    identification=staffDataContract.Identification,
                    tel=staffDataContract.Tel,
                    degree=staffDataContract.Degree,
                    ministry=staffDataContract.Ministry,
                    salaryratio=staffDataContract.SalaryRatio,
                    salary=staffDataContract.Salary,
                    allowance=staffDataContract.Allowance,
                    hometown=staffDataContract.Hometown,
                    datebegin=staffDataContract.DateBegin,
                    dateend=staffDataContract.DateEnd,
                    image=staffDataContract.Image,
                    email=staffDataContract.Email,
                    active = staffDataContract.Active
                };
               
                _staffBo.Add(rel_Staff);
                i = Convert.ToInt32(rel_Staff.id);
                transactionScope.Complete();
                return i;
            }
        }
        /// <summary>
        /// Uses the same field mapping as Add, plus the contract's Id, which selects the row to
        /// update.
        /// </summary>
        public bool Update(RelaxStaffDataContract staffDataContract)
        {
            using (var transactionScope =new  TransactionScope())
            {
                RelaxManagerMember rel_mb = new RelaxManagerMember()
                {
                    id = Convert.ToInt32(staffDataContract.Id),
                    name = staffDataContract.Name,
                    gender = staffDataContract.Gender,
                    birthday = staffDataContract.Birthday,
                    identification = staffDataContract.Identification,
                    tel = staffDataContract.Tel,
                    degree = staffDataContract.Degree,
                    ministry = staffDataContract.Ministry,
                    salaryratio = staffDataContract.SalaryRatio,
                    salary = staffDataContract.Salary,
                    allowance = staffDataContract.Allowance,
                    hometown = staffDataContract.Hometown,
                    datebegin = staffDataContract.DateBegin,
                    dateend = staffDataContract.DateEnd,
                    image = staffDataContract.Image,
                    email = staffDataContract.Email,
                    active = staffDataContract.Active
                };
                _staffBo.Update(rel_mb);
                transactionScope.Complete();
                return true;
            }
        }
        /// <summary>
        /// Deletes each id in turn inside one scope. A throw on any id leaves the scope
        /// uncompleted, so the earlier deletes in the batch roll back with it.
        /// </summary>
        public bool Delete(List<long> lId)
        {
            using (var transactionScope =new  TransactionScope())
            {
                foreach (long id in lId)
                {
                    _staffBo.Delete(id);
                }
                transactionScope.Complete();
                return true;
            }
        }
        #endregion
    }
}
