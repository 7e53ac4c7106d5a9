/*
 * Keeps links as one reference row (address, target, order, active flag) plus one value row per
 * language with name, keyword and description. Add and Update take a list in which element 0
 * supplies the reference fields and every element supplies one language row. Each method opens its
 * own TransactionScope and calls Complete only after all its data-layer calls return. An exception
 * anywhere therefore leaves the scope uncompleted, and disposing it rolls back the reference row
 * and the language rows together.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using www.Models;
using System.Transactions;
using Core.Contract.DataContract;
using Data.BO;
namespace Controllerss
{
    
    
    public class LinkController
    {
        /// <summary>
        /// Data-layer objects for the reference rows and the per-language rows. They are created
        /// once per controller instance and shared by every method.
        /// </summary>
        private readonly LinkRefBO _linkBo = new LinkRefBO();
        private readonly LinkValueBO _linkValueBo = new LinkValueBO();

        #region Retrieve

        /// <summary>
        /// Returns the query built by the data layer. Complete is called before returning, so
        /// disposing the scope does not roll it back.
        /// </summary>
        public IQueryable<RelaxLinkDataContract> GetLinkDataContracts()
        {
            using (var transactionScope =new  TransactionScope())
            {
                IQueryable<RelaxLinkDataContract> rlts = _linkBo.GetLinkDataContracts();
                transactionScope.Complete();
                return rlts;
            }
        }
        #endregion

        #region Add,Update,Delete
        /// <summary>
        /// The list must hold at least one element, because element 0 is read for the reference
        /// row; an empty list throws before anything is written. The method returns the id read
        /// back after the insert.
        /// </summary>
        public long Add(List<RelaxLinkDataContract> linkDataContract)
        {
            using (var transactionScope =new TransactionScope())
            {
                int i = 0;
                LINK_REF ref_link = new LINK_REF()
                {
                    link = linkDataContract[0].Link,
                    target = linkDataContract[0].Target,
                    ord = linkDataContract[0].Ord,
                    active = linkDataContract[0].Active
                };
                _linkBo.Add(ref_link);
                // The id is read off the entity after Add. Convert.ToInt32 throws
                // OverflowException if the id lies outside the Int32 range.
                i = Convert.ToInt32(ref_link.id);
                // Language rows are written only when a positive id came back. For example, three
                // entries with new id 7 give three value rows, each with linkid 7.
                if (i > 0)
                {
                    foreach (RelaxLinkDataContract linkDataContract_val in linkDataContract)
                    {
                        LINK_VALUE val_link = new LINK_VALUE()
                        {
                            linkid = i,
                            languagecode = linkDataContract_val.Languagecode,
                            name = linkDataContract_val.Name,
                            keyword = linkDataContract_val.Keyword,
                            decription = linkDataContract_val.Decription
                        };
                        _linkValueBo.Add(val_link);
                    }
                }
                transactionScope.Complete();
                return i;
            }
        }
        /// <summary>
        /// Element 0 supplies the reference row's id and shared fields; each element then upserts
        /// its own language row.
        /// </summary>
        public bool Update(List<RelaxLinkDataContract> linkDataContract)
        {
            using (var transactionScope =new  TransactionScope())
            {
                LINK_REF ref_link = new LINK_REF()
                {
                    id = Convert.ToInt32(linkDataContract[0].Id),
                    link = linkDataContract[0].Link,
                    target = linkDataContract[0].Target,
                    ord = linkDataContract[0].Ord,
                    active = linkDataContract[0].Active
                };
                _linkBo.Update(ref_link);
                foreach (RelaxLinkDataContract linkDataContract_val in linkDataContract)
                {
                    LINK_VALUE val_link = new LINK_VALUE()
                    {
                        linkid = Convert.ToInt32(linkDataContract_val.Id),
                        languagecode = linkDataContract_val.Languagecode,
                        name = linkDataContract_val.Name,
                        keyword = linkDataContract_val.Keyword,
                        decription = linkDataContract_val.Decription
                    };
                    // When Update reports false, the row is added instead, so a language that is
                    // new to this link gets created.
                    if (!_linkValueBo.Update(val_link))
                        _linkValueBo.Add(val_link);
                }
                transactionScope.Complete();
                return true;
            }
        }
        /// <summary>
        /// Removes only the rows of the given language for each link id, and the reference rows
        /// stay in place. An empty list commits an empty scope and still returns true.
        /// </summary>
        public bool Delete(List<long> lId,long iLanguageCode)
        {
            using (var transactionScope =new  TransactionScope())
            {
                foreach (long i in lId)
                {
                    _linkValueBo.Delete(i,iLanguageCode);
                }
                transactionScope.Complete();
                return true;
            }
        }
        #endregion
    }
}
