/*
 * Wraps a rage-comic meme business object so each read, insert, update and bulk delete runs inside
 * its own TransactionScope. Add and Update copy the data contract's fields into a new
 * MEME_RAGCOMIC entity before handing it to the business object.
 */
using System;
using System.Linq;
using Data.BO;
using Core.Contract.DataContract;
using System.Collections.Generic;
using System.Transactions;
using www.Models;

namespace Controllerss
{
    public class RageComic_MemeController
    {
        /// <summary>
        /// One business object per controller instance, shared by every method below.
        /// </summary>
        private readonly RageComic_MemeBO _rageComicMemeBo = new RageComic_MemeBO();

        public IQueryable<RelaxRagcomicMemeDataContract> GetRagcomicMemeDataContracts()
        {
            // Complete is called before the query is returned, so the scope commits when it is
            // disposed on the way out.
            using (var transactionScope = new TransactionScope())
            {
                var memes = _rageComicMemeBo.GetRagcomicMemeDataContracts();
                transactionScope.Complete();

                return memes;
            }
        }

        /// <summary>
        /// Returns the id of the meme just inserted.
        /// </summary>
        public long Add(RelaxRagcomicMemeDataContract ragcomicMeme)
        {
            using (var transactionScope = new TransactionScope())
            {
                long cmId = 0;


                    // Only image, type and active are copied; the id stays unset until the insert
                    // fills it.
                    var meme = new MEME_RAGCOMIC()
                    {
                        image = ragcomicMeme.Image,
                        type = ragcomicMeme.Type,
                        active = ragcomicMeme.Active
                    };
                    _rageComicMemeBo.Add(meme);
                    // The insert sets the new id on the entity.
                    cmId = (long)meme.id;

                   
                transactionScope.Complete();
                return cmId;
            }
        }

        /// <summary>
        /// Builds a detached entity that carries the caller's id and passes it to the business
        /// object. Returns true whenever no exception is thrown.
        /// </summary>
        public bool Update(RelaxRagcomicMemeDataContract ragcomicMeme)
        {
            using (var transactionScope = new TransactionScope())
            {
                var meme = new MEME_RAGCOMIC()
                {
                    id = ragcomicMeme.Id,
                    image = ragcomicMeme.Image,
                    type = ragcomicMeme.Type,
                    active = ragcomicMeme.Active
                  };
                _rageComicMemeBo.Update(meme);
                transactionScope.Complete();
                return true;
            }
        }

        public bool Delete(List<long> lId)
        {
            using (var transactionScope = new TransactionScope())
            {
                // Ids are deleted one by one in the same scope. A throw part-way skips Complete,
                // so work enlisted in the scope is not committed. An empty list deletes nothing
                // and still returns true.
                foreach (var id in lId)
                {
                    _rageComicMemeBo.Delete(id);
                   }
                transactionScope.Complete();
                return true;
            }
        }
    }
}
