/*
 * Manages user accounts, where each account pairs a member profile row (name, contact details,
 * image) with a login row (user name, password, role, counters) linked through memberid. Add
 * writes the member first and then the login, so the login can carry the member's new id.
 * AddLogin, UpdateLogin and DeleteLogin touch only the login row. Delete starts from member ids
 * and finds each matching login through the user query. Every method runs inside its own
 * TransactionScope, completed only after all its data-layer calls return, so changes to both rows
 * share one transaction.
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
    public class LoginController
    {
        /// <summary>
        /// Login rows and member rows go through separate data-layer objects; methods that change
        /// both call them inside one scope.
        /// </summary>
        private readonly LoginBO _loginBo = new LoginBO();
        private readonly MemberBO _memberBo = new MemberBO(); 
        #region Retrieve

        /// <summary>
        /// Returns the query built by GetAllUser in the login data layer; the scope is completed
        /// before returning.
        /// </summary>
        public IQueryable<RelaxLoginsDataContract> GetAllUser()
        {
            using (var transactionScope =new  TransactionScope())
            {
                IQueryable<RelaxLoginsDataContract> rlts = _loginBo.GetAllUser();
                transactionScope.Complete();
                return rlts;
            }
        }
        /// <summary>
        /// Looks up by user name through the member data layer rather than the login one, yet
        /// returns the same contract type.
        /// </summary>
        public IQueryable<RelaxLoginsDataContract> GetRelaxLoginsDataContracts(string sUserName)
        {
            using (var transactionScope =new  TransactionScope())
            {
                IQueryable<RelaxLoginsDataContract> rlts = _memberBo.GetMemberDataContracts(sUserName);
                transactionScope.Complete();
                return rlts;
            }
        }
        /// <summary>
        /// Returns the query from the login data layer's GetAllClientUser, completed the same way
        /// as GetAllUser.
        /// </summary>
        public IQueryable<RelaxLoginsDataContract> GetAllClientUser()
        {
            using (var transactionScope =new  TransactionScope())
            {
                IQueryable<RelaxLoginsDataContract> rlts = _loginBo.GetAllClientUser();
                transactionScope.Complete();
                return rlts;
            }
        }
        /// <summary>
        /// Parameterless overload that returns every member's contract from the member data layer.
        /// </summary>
        public IQueryable<RelaxLoginsDataContract> GetRelaxLoginsDataContracts()
        {
            using (var transactionScope =new  TransactionScope())
            {
                IQueryable<RelaxLoginsDataContract> rlts = _memberBo.GetAllMemberDataContracts();
                transactionScope.Complete();
                return rlts;
            }
        }
        #endregion

        #region Add,Update,Delete
        /// <summary>
        /// Creates both a member and a login from one contract, and returns the new login id, not
        /// the member id.
        /// </summary>
        public long Add(RelaxLoginsDataContract loginsDataContract)
        {
            using (var transactionScope =new  TransactionScope())
            {
                int i = 0;
                RelaxMember rel_mb = new RelaxMember()
                {
                    name = loginsDataContract.MemberName,
                    birthday = loginsDataContract.Birthday,
                    gender = loginsDataContract.Gender,
                    hometown = loginsDataContract.Hometown,
                    degree = loginsDataContract.Degree,
                    mail = loginsDataContract.Email,
                    tel = loginsDataContract.Tel,
                    image = loginsDataContract.Image,
                    active = loginsDataContract.Active
                };
                RelaxLogin rel_login = new RelaxLogin()
                {
                    username = loginsDataContract.UserName,
                    password = loginsDataContract.Password,
                    active = loginsDataContract.Active,
                    role = loginsDataContract.Role,
                    displayname = loginsDataContract.DisplayName,
                    countbrower=Convert.ToInt32(loginsDataContract.CountBrower),
                    countdelete=Convert.ToInt32(loginsDataContract.CountDelete),
                    countpost=Convert.ToInt32(loginsDataContract.CountPost)
                };
                // StaffId is copied only when it converts to a positive number; otherwise Staffid
                // keeps the entity's default.
                if (Convert.ToInt32(loginsDataContract.StaffId)>0)
                rel_login.Staffid = Convert.ToInt32(loginsDataContract.StaffId);

                // Order matters here: the member must be added first so that its id, read on the
                // next line, can be stored on the login as memberid.
                _memberBo.Add(rel_mb);
                rel_login.memberid = rel_mb.id;
                _loginBo.Add(rel_login);

                // The login id is read back after Add and converted to int before being widened to
                // the long return value.
                i = Convert.ToInt32(rel_login.id);
                transactionScope.Complete();
                return i;
            }
        }
        /// <summary>
        /// Creates a login without a member row. StaffId is always copied here, even when it
        /// converts to 0. Returns the new login id.
        /// </summary>
        public long AddLogin(RelaxLoginsDataContract loginsDataContract)
        {
            using (var transactionScope =new  TransactionScope())
            {
                long id = 0;
                RelaxLogin rel_login = new RelaxLogin()
                {
                    username = loginsDataContract.UserName,
                    password = loginsDataContract.Password,
                    active = loginsDataContract.Active,
                    Staffid = Convert.ToInt32(loginsDataContract.StaffId),
                    role = loginsDataContract.Role,
                   
                };
                _loginBo.Add(rel_login);

                id = Convert.ToInt32(rel_login.id);
                transactionScope.Complete();
                return id;
            }
        }
        /// <summary>
        /// Updates both rows in one scope, member first. MemberId and Id must identify the existing
        /// member and login. The entity passed to the login update carries no display name or
        /// counters.
        /// </summary>
        public bool Update(RelaxLoginsDataContract loginsDataContract)
        {
            using (var transactionScope =new  TransactionScope())
            {
                RelaxMember rel_mb = new RelaxMember()
                {
                    id = Convert.ToInt32(loginsDataContract.MemberId),
                    name = loginsDataContract.MemberName,
                    birthday = loginsDataContract.Birthday,
                    gender = loginsDataContract.Gender,
                    hometown = loginsDataContract.Hometown,
                    degree = loginsDataContract.Degree,
                    mail = loginsDataContract.Email,
                    tel = loginsDataContract.Tel,
                    image = loginsDataContract.Image,
                    active = loginsDataContract.Active
                };
                RelaxLogin rel_login = new RelaxLogin()
                {
                    id = Convert.ToInt32(loginsDataContract.Id),
                    username = loginsDataContract.UserName,
                    password = loginsDataContract.Password,
                    active = loginsDataContract.Active,
                    role = loginsDataContract.Role
                };
                _memberBo.Update(rel_mb);
                _loginBo.Update(rel_login);
                transactionScope.Complete();
                return true;
            }
        }
        /// <summary>
        /// Login-only variant of Update that leaves the member row untouched.
        /// </summary>
        public bool UpdateLogin(RelaxLoginsDataContract loginsDataContract)
        {
            using (var transactionScope =new  TransactionScope())
            {
                RelaxLogin rel_login = new RelaxLogin()
                {
                    id = Convert.ToInt32(loginsDataContract.Id),
                    username = loginsDataContract.UserName,
                    password = loginsDataContract.Password,
                    active = loginsDataContract.Active,
                    role = loginsDataContract.Role
                };
                _loginBo.Update(rel_login);
                transactionScope.Complete();
                return true;
            }
        }
        /// <summary>
        /// Builds an entity holding only the id and the display name, and hands it to a dedicated
        /// data-layer call.
        /// </summary>
        public bool UpdateDisplayName(RelaxLoginsDataContract loginsDataContract)
        {
            using (var transactionScope = new TransactionScope())
            {
                RelaxLogin rel_login = new RelaxLogin()
                {
                    id = Convert.ToInt32(loginsDataContract.Id),
                    displayname=loginsDataContract.DisplayName
                };
                _loginBo.UpdateDisplayName(rel_login);
                transactionScope.Complete();
                return true;
            }
        }
        /// <summary>
        /// The ids are member ids. For each one, the member is deleted, and then the login whose
        /// MemberId matches is looked up and deleted. For example, ids {4, 9} where only member 4
        /// has a login delete members 4 and 9 plus that one login.
        /// </summary>
        public bool Delete(List<long> lId)
        {
            using (var transactionScope =new  TransactionScope())
            {
                foreach (long id in lId)
                {
                    _memberBo.Delete(id);
                    // Runs the full user query once per id and takes the first match, so at most
                    // one login per member is removed.
                    var result = _loginBo.GetAllUser().FirstOrDefault(p => p.MemberId == id);
                    if (result != null)
                    {
                        _loginBo.Delete(Convert.ToInt32(result.Id));
                    }
                }
                transactionScope.Complete();
                return true;
            }
        }
        /// <summary>
        /// Deletes by login id; any member row the login pointed to is left in place.
        /// </summary>
        public bool DeleteLogin(long id)
        {
            using (var transactionScope = new TransactionScope())
            {
                _loginBo.Delete(id);
                transactionScope.Complete();
                return true;
            }
        }
        #endregion
    }
}
