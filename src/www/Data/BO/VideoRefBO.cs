/*
 * Forwards video queries, writes and view updates to a VideoRefDAO each instance creates, adding
 * no logic.
 */
using Core.Contract.DataContract;
using Data.DAO;
using System.Linq;
using Core;
using Data;
using www.Models;

namespace www.Data.BO
{
    public class VideoRefBO
    {
        /// <summary>
        /// Full qualification picks the DAO and contract types under www explicitly, so the
        /// imported Data.DAO and Core.Contract.DataContract namespaces play no part in resolving
        /// them.
        /// </summary>
        private readonly www.Data.DAO.VideoRefDAO _videoRefDao = new www.Data.DAO.VideoRefDAO();
        public IQueryable<www.Core.Contract.DataContract.RelaxVideoDataContract> GetVideoDataContracts()
        {
            return _videoRefDao.GetVideoDataContracts();
        }


        public IQueryable<www.Core.Contract.DataContract.RelaxVideoDataContract> GetVideoDataContract()
        {
            return _videoRefDao.GetVideoDataContract();
        }
        public void Add(VIDEO_REF videoRef)
        {
            _videoRefDao.Add(videoRef);
        }
        public void Update(VIDEO_REF videoRef)
        {
            _videoRefDao.Update(videoRef);
        }

        /// <summary>
        /// Keyed by a long id, unlike Delete's int.
        /// </summary>
        public void UpdateView(long id)
        {
            _videoRefDao.UpdateView(id);
        }
        public void Delete(int iId)
        {
            _videoRefDao.Delete(iId);
        }
    }
}
