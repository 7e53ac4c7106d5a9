/*
 * Assigns menus to staff members through link rows that hold a member id, a menu id and an active
 * flag. Add writes one row per pair in a single transaction and returns the new ids, while Update
 * and Delete work on existing rows by id. Each method completes its TransactionScope only after
 * every data-layer call returns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Transactions;
using Core.Contract.DataContract;
using Data.BO;
using www.Models;
namespace Controllerss
{


    public class MenuMemberController
    {
        /// <summary>
        /// The single data-layer object for member-to-menu rows, shared by all methods.
        /// </summary>
        private readonly MenuMemberBO _menuMemberBo = new MenuMemberBO();
        #region Retrieve
        public IQueryable<RelaxMenuMemberDataContract> GetMenuMemberDataContracts()
        {
            using (var transactionScope =new  TransactionScope())
            {
                IQueryable<RelaxMenuMemberDataContract> rlts = _menuMemberBo.GetMenuMemberDataContracts();
                transactionScope.Complete();
                return rlts;
            }
        }
        #endregion

        #region Add,Update,Delete
        /// <summary>
        /// Returns the new row ids in input order, and an empty input returns an empty list.
        /// Member, menu and new row ids pass through Convert.ToInt32, which throws
        /// OverflowException outside the Int32 range. Any throw leaves the scope uncompleted, so
        /// the whole batch rolls back.
        /// </summary>
        public List<long> Add(List<RelaxMenuMemberDataContract> lmenuMemberDataContract)
        {
            using (var transactionScope =new TransactionScope())
            {
                List<long> lId=new List<long>();
                foreach (RelaxMenuMemberDataContract menuMemberDataContract in lmenuMemberDataContract)
                {
                    RelaxMenu_ManagerMember menuMember = new RelaxMenu_ManagerMember()
                    {
                        managermemberId = Convert.ToInt32(menuMemberDataContract.MemberId),
                        menuId = Convert.ToInt32(menuMemberDataContract.MenuId),
                        active = menuMemberDataContract.Active
                    };

                    _menuMemberBo.Add(menuMember);
                    lId.Add(Convert.ToInt32(menuMember.id));
                }
                transactionScope.Complete();
                return lId;
            }
        }
        /// <summary>
        /// Overwrites the member, the menu and the active flag of the row with the given Id.
        /// </summary>
        public bool Update(RelaxMenuMemberDataContract menuMemberDataContract)
        {
            using (var transactionScope =new  TransactionScope())
            {
                RelaxMenu_ManagerMember menuMember = new RelaxMenu_ManagerMember()
                {
                    id = Convert.ToInt32(menuMemberDataContract.Id),
                    managermemberId = Convert.ToInt32(menuMemberDataContract.MemberId),
                    menuId = Convert.ToInt32(menuMemberDataContract.MenuId),
                    active = menuMemberDataContract.Active
                };
                _menuMemberBo.Update(menuMember);
                
                transactionScope.Complete();
                return true;
            }
        }
        /// <summary>
        /// Deletes each row id in turn within one scope and returns true once all deletes return.
        /// </summary>
        public bool Delete(List<long> lId)
        {
           using (var transactionScope =new  TransactionScope())
            {
                foreach (long i in lId)
                {
                    _menuMemberBo.Delete(i);
                }
                transactionScope.Complete();
                return true;
            }
        }
        #endregion
    }
}
