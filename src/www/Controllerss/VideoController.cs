/*
 * Applies the photo write pattern to videos: a VIDEO_REF header built from the first list entry,
 * one VIDEO_VALUE row per entry, and user counters updated through the login business object. Each
 * write sequence runs inside a TransactionScope. Reads and the view, like and report updates each
 * run in their own scope. The contract's Code field is stored as the value row's link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using www.Core.Contract.DataContract;
using www.Data.BO;
using www.Models;
using Data.BO;

namespace www.Controllerss
{
    public class VideoController
    {
        private readonly VideoRefBO _videoRefBo = new VideoRefBO();
        private readonly VideoValueBO _videoValueBo = new VideoValueBO();
        private readonly LoginBO _loginBo = new LoginBO();

        public IQueryable<RelaxVideoDataContract> GetVideoDataContracts()
        {
            using (var transactionScope = new TransactionScope())
            {
                var videoRefDataContracts = _videoRefBo.GetVideoDataContracts();
                transactionScope.Complete();

                return videoRefDataContracts;
            }
        }

        /// <summary>
        /// Returns the new video id, or 0 if the insert leaves it unset. An empty list throws at
        /// index 0 before any write.
        /// </summary>
        public long Add(List<RelaxVideoDataContract> videoDataContracts)
        {
            using (var transactionScope = new TransactionScope())
            {
                var videoId = 0;

                var video = new VIDEO_REF()
                {
                    date = videoDataContracts[0].Date,
                    priority = videoDataContracts[0].Priority,
                    categoryId = Convert.ToInt32(videoDataContracts[0].CategoryId),
                    isdefault = videoDataContracts[0].IsDefault,
                    active = videoDataContracts[0].Active,
                    userId = videoDataContracts[0].Userid,
                    view = videoDataContracts[0].View,
                    userbrower = videoDataContracts[0].UserBrower
                };
                _videoRefBo.Add(video);

                // The insert sets the new id on the entity; narrowed to int, an id beyond int
                // range throws here.
                videoId = Convert.ToInt32(video.id);
                // With no id, the post counter and value rows are skipped, yet the scope completes
                // and 0 is returned.
                if (videoId > 0)
                {
                    _loginBo.UpdateCountPost(videoDataContracts[0].Userid);
                    foreach (var videoDataContract in videoDataContracts)
                    {
                        // Code maps to link and the new header id to videoid; for example, three
                        // entries give three value rows sharing that id.
                        var videoValue = new VIDEO_VALUE()
                        {
                            name = videoDataContract.Name,
                            tag = videoDataContract.Tag,
                            link = videoDataContract.Code,
                            languagecode = videoDataContract.Languagecode,
                            videoid = videoId,
                            report = videoDataContract.Report,
                            image = videoDataContract.Image
                        };
                        _videoValueBo.Add(videoValue);
                    }
                }
                transactionScope.Complete();
                return videoId;
            }
        }

        /// <summary>
        /// The header id comes from the first entry and each value row's videoid from its own
        /// entry; Like is not copied here.
        /// </summary>
        public bool Update(List<RelaxVideoDataContract> videoDataContracts)
        {
            using (var transactionScope = new TransactionScope())
            {
                var video = new VIDEO_REF()
                {
                    id = Convert.ToInt32(videoDataContracts[0].Id),
                    date = videoDataContracts[0].Date,
                    priority = videoDataContracts[0].Priority,
                    categoryId = Convert.ToInt32(videoDataContracts[0].CategoryId),
                    isdefault = videoDataContracts[0].IsDefault,
                    active = videoDataContracts[0].Active,
                    view = videoDataContracts[0].View,
                    userId = videoDataContracts[0].Userid,
                    userbrower = videoDataContracts[0].UserBrower
                };
                _videoRefBo.Update(video);
                // The browse counter is bumped once per update, for the first entry's user, before
                // the value rows are written.
                _loginBo.UpdateCountBrower(videoDataContracts[0].Userid);
                foreach (var videoDataContract in videoDataContracts)
                {
                    var videoValue = new VIDEO_VALUE()
                    {
                        videoid = Convert.ToInt32(videoDataContract.Id),
                        languagecode = videoDataContract.Languagecode,
                        name = videoDataContract.Name,
                        tag = videoDataContract.Tag,
                        link = videoDataContract.Code,
                        report = videoDataContract.Report,
                        image = videoDataContract.Image
                    };
                    // When Update returns false, the same entity is handed to Add, so each entry
                    // goes through either Update or Add.
                    if (_videoValueBo.Update(videoValue))
                        continue;
                    _videoValueBo.Add(videoValue);
                }

                transactionScope.Complete();
                return true;
            }
        }

        /// <summary>
        /// Runs in its own TransactionScope, completed right after the call.
        /// </summary>
        public void UpdateView(long id)
        {
            using (var transactionScope = new TransactionScope())
            {
                _videoRefBo.UpdateView(id);
                transactionScope.Complete();
            }
        }
        public void UpdateLike(long id, long languageCode)
        {
            using (var transactionScope = new TransactionScope())
            {
                _videoValueBo.UpdateLike(id, languageCode);
                transactionScope.Complete();
            }
        }

        public void UpdateReport(long id, long languageCode)
        {
            using (var transactionScope = new TransactionScope())
            {
                _videoValueBo.UpdateReport(id, languageCode);
                transactionScope.Complete();
            }
        }

        /// <summary>
        /// Deletes each id with the given language code, then updates the user's delete counter
        /// once, even when the list is empty. Returns true unless a call throws.
        /// </summary>
        public bool Delete(List<long> lId, long iLanguageCode, long userId)
        {
            using (var transactionScope = new TransactionScope())
            {
                foreach (var id in lId)
                {
                    _videoValueBo.Delete(id, iLanguageCode);
                }
                _loginBo.UpdateCountDelete(userId);
                transactionScope.Complete();
                return true;
            }
        }
    }
}
