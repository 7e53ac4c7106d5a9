/*
 * Forwards story queries, writes and view updates unchanged to a StoryRefDAO created per instance,
 * reading stories as RelaxStoryDataContract projections and writing them as NEWS_REF entities.
 */
using Core.Contract.DataContract;
using Data.DAO;
using System.Linq;
using Core;
using Data;
using www.Models;



namespace Data.BO
{
    public class StoryRefBO
    {
        private readonly StoryRefDAO _storyRefDao = new StoryRefDAO();
        public IQueryable<RelaxStoryDataContract> GetStoryDataContracts()
        {
            return _storyRefDao.GetStoryDataContracts();
        }

        public IQueryable<RelaxStoryDataContract> GetStoryDataContract()
        {
            return _storyRefDao.GetStoryDataContract();
        }

        /// <summary>
        /// Despite its name, returns a sequence of data contracts shaped by StoryRefDAO.GetStoryId.
        /// </summary>
        public IQueryable<RelaxStoryDataContract> GetStoryId()
        {
            return _storyRefDao.GetStoryId();
        }

        public void Add(NEWS_REF story)
        {
            _storyRefDao.Add(story);
        }
        public void Update(NEWS_REF story)
        {
            _storyRefDao.Update(story);
        }

        /// <summary>
        /// Keyed by a long id, unlike Delete's int; what changes is decided in
        /// StoryRefDAO.UpdateView.
        /// </summary>
        public void UpdateView(long id)
        {
            _storyRefDao.UpdateView(id);
        }

        public void Delete(int iId)
        {
            _storyRefDao.Delete(iId);
        }
    }

}
