/*
 * Turns lists of advertise contracts into one reference row plus one value row per contract, and
 * writes them through two business objects. Each public method runs inside its own
 * TransactionScope and calls Complete only after every write returns. Add creates the reference
 * row first and links every value row to the id it gets. Update rewrites the reference row, then
 * updates or inserts each value row. Delete removes value rows by id and language code.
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
    public class AdvertiseController
    {
        private readonly AdvertiseRefBO _advertiseBo = new AdvertiseRefBO();
        private readonly AdvertiseValueBO _advertiseValueBo = new AdvertiseValueBO();

        public IQueryable<RelaxAdvertiseDataContract> GetAdvertiseDataContracts()
        {
            using (var scope = new TransactionScope())
            {
                IQueryable<RelaxAdvertiseDataContract> advertiseDataContracts = _advertiseBo.GetAdvertiseDataContracts();
                scope.Complete();
                return advertiseDataContracts;
            }
        }

        /// <summary>
        /// Only element [0] supplies Ord and Type for the reference row, so an empty list throws
        /// ArgumentOutOfRangeException before anything is written.
        /// </summary>
        public long Add(List<RelaxAdvertiseDataContract> advertiseDataContract)
        {
            using (var scope = new TransactionScope())
            {
                int iId = 0;
                ADVERTISE_REF adverRef = new ADVERTISE_REF
                {
                    ord = advertiseDataContract[0].Ord,
                    type = advertiseDataContract[0].Type
                };
                _advertiseBo.Add(adverRef);
                // The id is read back from the entity after the BO's Add; an id outside int range
                // makes Convert.ToInt32 throw OverflowException.
                iId = Convert.ToInt32(adverRef.id);
                // An id of 0 or less skips all value rows, yet the scope still completes and that
                // id is returned.
                if (iId > 0)
                {
                    foreach (var advertise in advertiseDataContract)
                    {
                        // Every row gets the new reference id, e.g. three contracts with new id 12
                        // give three rows with advertiseid 12.
                        ADVERTISE_VALUE advertiseValue = new ADVERTISE_VALUE
                        {
                            advertiseid = iId,
                            languagecode = advertise.Languagecode,
                            name = advertise.Name,
                            image = advertise.Image,
                            link = advertise.Link,
                            target = advertise.Target,
                            decription = advertise.Decription,
                            Price = advertise.Price,
                            FromDate = advertise.FromDate,
                            ToDate = advertise.ToDate,
                            active = advertise.Active
                        };
                        _advertiseValueBo.Add(advertiseValue);
                    }
                }
                scope.Complete();
                return iId;
            }
        }

        public bool Update(List<RelaxAdvertiseDataContract> advertiseDataContract)
        {
            using (var scope = new TransactionScope())
            {
                ADVERTISE_REF adverRef = new ADVERTISE_REF
                {
                    id = Convert.ToInt32(advertiseDataContract[0].Id),
                    ord = advertiseDataContract[0].Ord,
                    type = advertiseDataContract[0].Type
                };
                _advertiseBo.Update(adverRef);
                foreach (var advertise in advertiseDataContract)
                {
                    // Unlike Add, each row takes advertiseid from its own contract's Id.
                    ADVERTISE_VALUE advertiseValue = new ADVERTISE_VALUE
                    {
                        advertiseid = Convert.ToInt32(advertise.Id),
                        languagecode = advertise.Languagecode,
                        name = advertise.Name,
                        image = advertise.Image,
                        link = advertise.Link,
                        target = advertise.Target,
                        decription = advertise.Decription,
                        Price = advertise.Price,
                        FromDate = advertise.FromDate,
                        ToDate = advertise.ToDate,
                        active = advertise.Active
                    };
                    // A row for which the value BO's Update returns false is inserted instead, so
                    // rows for new languages can be added during an update.
                    if (!_advertiseValueBo.Update(advertiseValue))
                    {
                        _advertiseValueBo.Add(advertiseValue);
                    }
                }
                scope.Complete();
                return true;
            }
        }

        public bool Delete(List<long> lId, long iLanguageCode)
        {
            // Any throw skips Complete, so the ambient transaction is not committed.
            using (var scope = new TransactionScope())
            {
                foreach (long i in lId)
                {
                    _advertiseValueBo.Delete(i, iLanguageCode);
                }
                scope.Complete();
                return true;
            }
        }
    }
}
