/*
 * Stores menu entries as one reference row (parent, link, target, order, type, optional category)
 * plus one value row per language with name, tag, keyword and description. Add and Update read the
 * shared fields from element 0 of the incoming list and write one language row for each element.
 * Delete removes language rows only. Every method runs its data-layer calls in one
 * TransactionScope and completes it last, so a throw partway through rolls back the earlier
 * writes.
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


    public class MenuController
    {
        /// <summary>
        /// Data-layer objects for menu reference rows and per-language menu rows, shared by all
        /// methods of this instance.
        /// </summary>
        private readonly MenuRefBO _menuBo = new MenuRefBO();
        private readonly MenuValueBO _menuValueBo = new MenuValueBO();
        #region Retrive
        /// <summary>
        /// Returns the query from GetAllMenuDataContracts; the scope is completed before returning.
        /// </summary>
        public IQueryable<RelaxMenuDataContract> GetMenuDataContracts()
        {
            using (var transactionScope =new  TransactionScope())
            {
                IQueryable<RelaxMenuDataContract> rlts = _menuBo.GetAllMenuDataContracts();
                transactionScope.Complete();
                return rlts;
            }
        }
        #endregion

        #region Add,Update,Delete
        /// <summary>
        /// Element 0 must exist, so an empty list throws before any write. Returns the new menu id.
        /// </summary>
        public long Add(List<RelaxMenuDataContract> menuDataContract)
        {
            using (var transactionScope =new  TransactionScope())
            {
                long i = 0;
                MENU_REF ref_menu = new MENU_REF()
                {
                    parent = menuDataContract[0].Parent,
                    link = menuDataContract[0].Link,
                    target = menuDataContract[0].Target,
                    ord = menuDataContract[0].Ord,
                    active = menuDataContract[0].Active,
                    type=menuDataContract[0].Type,
                    
                };
                // CategoryId is copied only when it is positive, so 0 or a negative value leaves
                // categoryid at the entity's default.
                if (menuDataContract[0].CategoryId > 0)
                ref_menu.categoryid = menuDataContract[0].CategoryId;

                _menuBo.Add(ref_menu);
                // The id is read back after Add, and language rows are written only when it is
                // positive. For example, id 12 with two list entries gives two rows with menuid
                // 12.
                i = (long)ref_menu.id;
                if (i > 0)
                {
                    foreach (RelaxMenuDataContract menuDataContract_val in menuDataContract)
                    {
                        MENU_VALUE val_menu = new MENU_VALUE()
                        {
                            menuid = i,
                            languagecode = menuDataContract_val.Languagecode,
                            name = menuDataContract_val.Name,
                            tag = menuDataContract_val.Tag,
                            keyword = menuDataContract_val.Keyword,
                            decription = menuDataContract_val.Decription
                        };
                        _menuValueBo.Add(val_menu);
                    }
                }
                transactionScope.Complete();
                return i;
            }
        }
        /// <summary>
        /// Element 0 carries the reference row's id and shared fields.
        /// </summary>
        public bool Update(List<RelaxMenuDataContract> menuDataContract)
        {
            using (var transactionScope =new  TransactionScope())
            {
                MENU_REF ref_menu = new MENU_REF()
                {
                    id =menuDataContract[0].Id,
                    parent = menuDataContract[0].Parent,
                    link = menuDataContract[0].Link,
                    target = menuDataContract[0].Target,
                    ord = menuDataContract[0].Ord,
                    active = menuDataContract[0].Active,
                    type = menuDataContract[0].Type,
                    
                };
                // Uses the same positive-only category rule as Add.
                if (menuDataContract[0].CategoryId>0)
               ref_menu.categoryid=menuDataContract[0].CategoryId;

                _menuBo.Update(ref_menu);
                foreach (RelaxMenuDataContract menuDataContract_val in menuDataContract)
                {
                    MENU_VALUE val_menu = new MENU_VALUE()
                    {
                        menuid = menuDataContract_val.Id,
                        languagecode = menuDataContract_val.Languagecode,
                        name = menuDataContract_val.Name,
                        tag = menuDataContract_val.Tag,
                        keyword = menuDataContract_val.Keyword,
                        decription = menuDataContract_val.Decription
                    };
                    // Falls back to Add when Update returns false, which creates a language row
                    // the menu did not yet have.
                    if (!_menuValueBo.Update(val_menu))
                        _menuValueBo.Add(val_menu);
                }
                transactionScope.Complete();
                return true;
            }
        }
        /// <summary>
        /// Deletes only the given language's rows for each menu id; the reference rows remain.
        /// Returns true once the loop finishes.
        /// </summary>
        public bool Delete(List<long> lId,long iLanguageCode)
        {
            using (var transactionScope =new  TransactionScope())
            {
                foreach (long i in lId)
                {
                    _menuValueBo.Delete(i,iLanguageCode);
                }
                transactionScope.Complete();
                return true;
            }
        }
        #endregion
    }
}
