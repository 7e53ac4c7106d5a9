/*
 * Writes categories as one reference row, holding type, order and active flag, plus one value row
 * per language contract. It uses two business objects and a separate TransactionScope for each
 * public method. Add links every value row to the id produced for the new reference row. Update
 * rewrites that row, then updates or inserts each value row. Delete removes value rows by id and
 * language code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using Core.Contract.DataContract;
using Data.BO;
using www.Models;

namespace Controllerss
{
    public class CategoryController
    {
        private readonly CategoryRefBO _categoryBo = new CategoryRefBO();
        private readonly CategoryValueBO _categoryValueBo = new CategoryValueBO();

        public IQueryable<RelaxCategoryDataContract> GetCategoryDataContracts()
        {
            using (var scope = new TransactionScope())
            {
                IQueryable<RelaxCategoryDataContract> categoryDataContracts = _categoryBo.GetCategoryDataContracts();
                scope.Complete();
                return categoryDataContracts;
            }
        }

        /// <summary>
        /// Type, Ord and Active come from element [0] only and pass through Convert.ToInt32, so an
        /// empty list or a value that does not convert throws before any write.
        /// </summary>
        public long Add(List<RelaxCategoryDataContract> categoryDataContract)
        {
            using (var scope = new TransactionScope())
            {
                int iId = 0;
                CATEGORY_REF cateRef = new CATEGORY_REF
                {
                    typeid = Convert.ToInt32(categoryDataContract[0].Type),
                    ord = Convert.ToInt32(categoryDataContract[0].Ord),
                    active = Convert.ToInt32(categoryDataContract[0].Active)
                };
                _categoryBo.Add(cateRef);
                iId = Convert.ToInt32(cateRef.id);
                // A non-positive id skips the value rows but still completes the scope and returns
                // that id.
                if (iId > 0)
                {
                    foreach (var category in categoryDataContract)
                    {
                        // categoryid is the new reference id for all rows, not each contract's own
                        // Id.
                        CATEGORY_VALUE cateValue = new CATEGORY_VALUE
                        {
                            categoryid = iId,
                            languagecode = category.Languagecode,
                            name = category.Name,
                            tag = category.Tag,
                            keyword = category.Keyword,
                            decription = category.Decription
                        };
                        _categoryValueBo.Add(cateValue);
                    }
                }
                scope.Complete();
                return iId;
            }
        }

        public bool Update(List<RelaxCategoryDataContract> categoryDataContract)
        {
            using (var scope = new TransactionScope())
            {
                CATEGORY_REF cateRef = new CATEGORY_REF
                {
                    id = Convert.ToInt32(categoryDataContract[0].Id),
                    typeid = Convert.ToInt32(categoryDataContract[0].Type),
                    ord = Convert.ToInt32(categoryDataContract[0].Ord),
                    active = Convert.ToInt32(categoryDataContract[0].Active)
                };
                _categoryBo.Update(cateRef);
                foreach (var category in categoryDataContract)
                {
                    // Here categoryid comes from each contract's Id, so each row is keyed by the
                    // Id its contract carries.
                    CATEGORY_VALUE cateValue = new CATEGORY_VALUE
                    {
                        categoryid = Convert.ToInt32(category.Id),
                        languagecode = category.Languagecode,
                        name = category.Name,
                        tag = category.Tag,
                        keyword = category.Keyword,
                        decription = category.Decription
                    };
                    // When Update returns false, the row is added instead; the method returns true
                    // whenever no exception escapes, whatever each row did.
                    if (!_categoryValueBo.Update(cateValue))
                    {
                        _categoryValueBo.Add(cateValue);
                    }
                }
                scope.Complete();
                return true;
            }
        }

        public bool Delete(List<long> lId, long iLanguageCode)
        {
            // An empty list makes no BO calls, completes the scope and returns true.
            using (var scope = new TransactionScope())
            {
                foreach (long i in lId)
                {
                    _categoryValueBo.Delete(i, iLanguageCode);
                }
                scope.Complete();
                return true;
            }
        }
    }
}
