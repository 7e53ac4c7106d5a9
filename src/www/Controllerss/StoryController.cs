/*
 * Handles stories as one reference row (date, priority, image, category, default and active flags,
 * author, views) plus one value row per language (name, tag, keyword, description, detail, report
 * and like counts). Add, Update and Delete also bump a counter on the author's login row inside
 * the same TransactionScope, so each counter change commits or rolls back with its story change.
 * The view, like and report methods each wrap a single data-layer call in a scope of their own.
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

namespace www.Controllerss
{
    public class StoryController
    {
        /// <summary>
        /// Data-layer objects for story reference rows, story language rows and login rows; the
        /// login rows hold the author's post, browse and delete counters.
        /// </summary>
        private readonly StoryRefBO _storyBo = new StoryRefBO();
        private readonly StoryValueBO _storyValueBo = new StoryValueBO();
        private readonly LoginBO _loginBo = new LoginBO();
        #region Retrieve

        /// <summary>
        /// Returns the query built by GetStoryDataContracts in the story data layer.
        /// </summary>
        public IQueryable<RelaxStoryDataContract> GetStoryDataContracts()
        {
            using (var transactionScope =new  TransactionScope())
            {
                IQueryable<RelaxStoryDataContract> rlts = _storyBo.GetStoryDataContracts();
                transactionScope.Complete();
                return rlts;
            }
        }
        /// <summary>
        /// Singular-named variant that calls a different query in the same data layer; both
        /// complete the scope before returning.
        /// </summary>
        public IQueryable<RelaxStoryDataContract> GetStoryDataContract()
        {
            using (var transactionScope = new TransactionScope())
            {
                IQueryable<RelaxStoryDataContract> rlts = _storyBo.GetStoryDataContract();
                transactionScope.Complete();
                return rlts;
            }
        }
        #endregion

        #region Add,Update,Delete

        /// <summary>
        /// Element 0 supplies the reference fields and the author, so an empty list throws before
        /// any write. Returns the new story id.
        /// </summary>
        public long Add(List<RelaxStoryDataContract> storyDataContract)
        {
            using (var transactionScope =new  TransactionScope())
            {
                int i = 0;
                NEWS_REF ref_story = new NEWS_REF()
                {
                    date = storyDataContract[0].Date,
                    priority = storyDataContract[0].Priority,
                    image = storyDataContract[0].Image,
                    categoryId = Convert.ToInt32(storyDataContract[0].CategoryId),
                    isdefault = storyDataContract[0].IsDefault,
                    active = storyDataContract[0].Active,
                    userId = storyDataContract[0].Userid,
                    userbrower=storyDataContract[0].UserBrower,
                    view=storyDataContract[0].View
                };
                _storyBo.Add(ref_story);
                i = Convert.ToInt32(ref_story.id);
                // The author's post counter and the language rows are written only when a positive
                // id comes back. For example, id 30 with three entries gives one counter call and
                // three rows with newid 30.
                if (i > 0)
                {
                    _loginBo.UpdateCountPost(storyDataContract[0].Userid);
                    foreach (RelaxStoryDataContract storyDataContract_val in storyDataContract)
                    {
                        NEWS_VALUE val_story = new NEWS_VALUE()
                        {
                            name = storyDataContract_val.Name,
                            tag = storyDataContract_val.Tag,
                            keyword = storyDataContract_val.Keyword,
                            decription = storyDataContract_val.Decription,
                            detail = storyDataContract_val.Detail,
                            languagecode = storyDataContract_val.Languagecode,
                            newid = i,
                            report = storyDataContract_val.Report,
                            like=storyDataContract_val.Like
                        };
                        _storyValueBo.Add(val_story);
                    }
                }
                transactionScope.Complete();
                return i;
            }
        }
        /// <summary>
        /// Element 0 supplies the reference row's id and fields, and its Userid names the login
        /// whose browse counter is bumped.
        /// </summary>
        public bool Update(List<RelaxStoryDataContract> storyDataContract)
        {
            using (var transactionScope =new  TransactionScope())
            {
                NEWS_REF ref_story = new NEWS_REF()
                {
                    id = Convert.ToInt32(storyDataContract[0].Id),
                    date = storyDataContract[0].Date,
                    priority = storyDataContract[0].Priority,
                    categoryId = Convert.ToInt32(storyDataContract[0].CategoryId),
                    isdefault = storyDataContract[0].IsDefault,
                    active = storyDataContract[0].Active,
                    image = storyDataContract[0].Image,
                    userId = storyDataContract[0].Userid,
                    userbrower = storyDataContract[0].UserBrower,
                    view = storyDataContract[0].View
                };
                _storyBo.Update(ref_story);
                // This runs on every update, whether or not any language row changes.
                _loginBo.UpdateCountBrower(storyDataContract[0].Userid);
                foreach (RelaxStoryDataContract storyDataContract_val in storyDataContract)
                {
                    NEWS_VALUE val_story = new NEWS_VALUE()
                    {
                        newid =  Convert.ToInt32(storyDataContract_val.Id),
                        languagecode = storyDataContract_val.Languagecode,
                        name = storyDataContract_val.Name,
                        tag = storyDataContract_val.Tag,
                        keyword = storyDataContract_val.Keyword,
                        decription = storyDataContract_val.Decription,
                        detail = storyDataContract_val.Detail,
                        report=storyDataContract_val.Report,
                        like=storyDataContract_val.Like
                    };
                    // When the update does not find the language row, the row is added instead.
                    if (!_storyValueBo.Update(val_story))
                        _storyValueBo.Add(val_story);
                }
                transactionScope.Complete();
                return true;
            }
        }
        /// <summary>
        /// Passes the story id to the data layer's view update; nothing is returned.
        /// </summary>
        public void UpdateView(long id)
        {
            using (var transactionScope = new TransactionScope())
            {
                _storyBo.UpdateView(id);
                transactionScope.Complete();
            }
        }
        /// <summary>
        /// Likes are kept per language row, so both the story id and the language code are passed.
        /// </summary>
        public void UpdateLike(long id,long languageCode)
        {
            using (var transactionScope = new TransactionScope())
            {
                _storyValueBo.UpdateLike(id,languageCode);
                transactionScope.Complete();
            }
        }
         /// <summary>
         /// Reports are kept per language row, the same way as likes.
         /// </summary>
         public void UpdateReport(long id, long languageCode)
        {
            using (var transactionScope = new TransactionScope())
            {
                _storyValueBo.UpdateReport(id,languageCode);
                transactionScope.Complete();
            }
        }
        /// <summary>
        /// Deletes the given language's rows for each story id, then bumps userId's delete counter
        /// once per call. That happens regardless of how many ids the list holds, including none.
        /// </summary>
        public bool Delete(List<long> lId, long iLanguageCode,long userId)
        {
            using (var transactionScope =new  TransactionScope())
            {
                foreach (long i in lId)
                {
                    _storyValueBo.Delete(i, iLanguageCode);
                }
                _loginBo.UpdateCountDelete(userId);
                transactionScope.Complete();
                return true;
            }
        }
        #endregion
    }
}
