/*
 * Gathers everything a default page needs in one call, with all fetches made inside a single
 * TransactionScope. Photos, videos, menus and adverts come back through ref parameters, and
 * stories come back as the return value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using Core.Contract.DataContract;
using Data.BO;
using www.Core.Contract.DataContract;
using www.Data.BO;

namespace www.Controllerss
{
    public class DefaultClient
    {
        private readonly StoryRefBO _storyRef = new StoryRefBO();
        private readonly MenuRefBO _menuRef = new MenuRefBO();      
        private readonly PhotoReBO _photoReBo = new PhotoReBO();
        private readonly VideoRefBO _videoRef = new VideoRefBO();
        private readonly AdvertiseRefBO _advertiseRef = new AdvertiseRefBO();

        /// <summary>
        /// Overwrites whatever the caller passed in each ref argument; the incoming values are
        /// never read.
        /// </summary>
        public IQueryable<RelaxStoryDataContract> GetDefaultDataContracts(ref IEnumerable<RelaxPhotoDataContract> lPhotoDataContracts, ref IEnumerable<RelaxVideoDataContract> lVideoDataContracts, ref IEnumerable<RelaxMenuDataContract> lMenuDataContracts, ref IEnumerable<RelaxAdvertiseDataContract> lAdvertiseDataContracts)
        {
            // Complete is called only after all five fetches, so an exception in any of them skips
            // it and the scope aborts on dispose.
            using (var transactionScope = new TransactionScope())
            {
                lPhotoDataContracts = _photoReBo.GetPhotoDataContracts();
                lVideoDataContracts = _videoRef.GetVideoDataContracts();
                lMenuDataContracts = _menuRef.GetAllMenuDataContracts();
                lAdvertiseDataContracts = _advertiseRef.GetAdvertiseDataContracts();
                var stories = _storyRef.GetStoryDataContracts();

                transactionScope.Complete();

                return stories;
            }
        }
    }
}
