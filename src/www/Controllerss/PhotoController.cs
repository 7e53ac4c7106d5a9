/*
 * Coordinates photo writes across three business objects: the PHOTO_REF header row, one
 * PHOTO_VALUE row per language entry, and the user counters on the login side. Add and Update take
 * a list whose first element supplies the header fields, while every element supplies one value
 * row. Each write sequence shares one TransactionScope, so its steps complete together. Like,
 * report and view changes go straight to the matching single-field update.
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
    public class PhotoController
    {
        private readonly PhotoReBO _photoReBo = new PhotoReBO();
        private readonly PhotoValueBO _photoValueBo = new PhotoValueBO();
        private readonly LoginBO _loginBo = new LoginBO();

        public IQueryable<RelaxPhotoDataContract> GetPhotoDataContracts()
        {
            using (var transactionScope = new TransactionScope())
            {
                var photoDataContracts = _photoReBo.GetPhotoDataContracts();
                transactionScope.Complete();

                return photoDataContracts;
            }
        }

        /// <summary>
        /// Returns the new header id, or 0 when the insert leaves the id unset. An empty list
        /// throws on the [0] index before anything is written.
        /// </summary>
        public long Add(List<RelaxPhotoDataContract> photoDataContracts)
        {
            using (var transactionScope = new TransactionScope())
            {
                var photoId = 0;

                var photo = new PHOTO_REF()
                {
                    date = photoDataContracts[0].Date,
                    priority = photoDataContracts[0].Priority,
                    categoryId = Convert.ToInt32(photoDataContracts[0].CategoryId),
                    isdefault = photoDataContracts[0].IsDefault,
                    active = photoDataContracts[0].Active,
                    userId = photoDataContracts[0].Userid,
                    view = photoDataContracts[0].View,
                    userbrower = photoDataContracts[0].UserBrower,
                    type = photoDataContracts[0].Type
                };
                _photoReBo.Add(photo);

                // The insert sets the new id on the entity; it is narrowed to int, and
                // Convert.ToInt32 throws when it exceeds int range.
                photoId = Convert.ToInt32(photo.id);
                // When no id was produced, the post counter and value rows are skipped, but the
                // scope still completes and 0 is returned.
                if (photoId > 0)
                {
                    _loginBo.UpdateCountPost(photoDataContracts[0].Userid);
                    // All entries, including the first, become value rows pointing at the new id;
                    // for example, a list of two language entries gives one header and two value
                    // rows.
                    foreach (var photoDataContract in photoDataContracts)
                    {
                        var photoValue = new PHOTO_VALUE()
                        {
                            name = photoDataContract.Name,
                            tag = photoDataContract.Tag,
                            image = photoDataContract.Image,
                            detail = photoDataContract.Detail,
                            languagecode = photoDataContract.Languagecode,
                            photoid = photoId,
                            report = photoDataContract.Report
                        };
                        _photoValueBo.Add(photoValue);
                    }
                }
                transactionScope.Complete();
                return photoId;
            }
        }

        /// <summary>
        /// The header takes its id from the first entry, while each value row takes its photo id
        /// from its own entry's Id and also copies Like.
        /// </summary>
        public bool Update(List<RelaxPhotoDataContract> photoDataContracts)
        {
            using (var transactionScope = new TransactionScope())
            {
                var photo = new PHOTO_REF()
                {
                    id = Convert.ToInt32(photoDataContracts[0].Id),
                    date = photoDataContracts[0].Date,
                    priority = photoDataContracts[0].Priority,
                    categoryId = Convert.ToInt32(photoDataContracts[0].CategoryId),
                    isdefault = photoDataContracts[0].IsDefault,
                    active = photoDataContracts[0].Active,
                    view = photoDataContracts[0].View,
                    userId = photoDataContracts[0].Userid,
                    userbrower = photoDataContracts[0].UserBrower,
                    type = photoDataContracts[0].Type
                };
                _photoReBo.Update(photo);

                foreach (var photoDataContract in photoDataContracts)
                {
                    _loginBo.UpdateCountBrower(photoDataContracts[0].Userid);
                    var photoValue = new PHOTO_VALUE()
                    {
                        photoid = Convert.ToInt32(photoDataContract.Id),
                        languagecode = photoDataContract.Languagecode,
                        name = photoDataContract.Name,
                        tag = photoDataContract.Tag,
                        image = photoDataContract.Image,
                        detail = photoDataContract.Detail,
                        report = photoDataContract.Report,
                        like = photoDataContract.Like
                    };
                    // When Update returns false, the same entity, Like included, is passed to Add
                    // instead.
                    if (_photoValueBo.Update(photoValue))
                        continue;
                    _photoValueBo.Add(photoValue);
                }

                transactionScope.Complete();
                return true;
            }
        }

        /// <summary>
        /// Unlike the other writers, this calls the business object without opening a
        /// TransactionScope.
        /// </summary>
        public void UpdateView(long id)
        {
            _photoReBo.UpdateView(id);        
        }
        /// <summary>
        /// Forwards the id and language code to the value business object inside its own scope.
        /// </summary>
        public void UpdateLike(long id, long languageCode)
        {
            using (var transactionScope = new TransactionScope())
            {
                _photoValueBo.UpdateLike(id, languageCode);
                transactionScope.Complete();
            }
        }
        public void UpdateReport(long id, long languageCode)
        {
            using (var transactionScope = new TransactionScope())
            {
                _photoValueBo.UpdateReport(id, languageCode);
                transactionScope.Complete();
            }
        }
        /// <summary>
        /// Each id is deleted on the value side together with iLanguageCode; the header business
        /// object is not called. The user's delete counter is bumped once per call, even for an
        /// empty list, and true is returned unless something throws.
        /// </summary>
        public bool Delete(List<long> lId, long iLanguageCode, long userId)
        {
            using (var transactionScope = new TransactionScope())
            {
                foreach (var id in lId)
                {
                    _photoValueBo.Delete(id, iLanguageCode);
                }
                _loginBo.UpdateCountDelete(userId);
                transactionScope.Complete();
                return true;
            }
        }
      
    }
}
