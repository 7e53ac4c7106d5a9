using Core.Contract.DataContract;
using Data.DAO;
using System.Linq;
using Core;
using Data;
using www.Models;



namespace Data.BO
{
    /// <summary>
    /// Passes news story requests to StoryRefDAO; it adds no validation, so any checks must sit in
    /// the caller or the DAO.
    /// </summary>
    public class StoryRefBO
    {
        private readonly StoryRefDAO _newRefDao = new StoryRefDAO();
        public IQueryable<RelaxStoryDataContract> GetStoryDataContracts()
        {
            return _newRefDao.GetStoryDataContracts();
        }

        public IQueryable<RelaxStoryDataContract> GetStoryDataContract()
        {
            return _newRefDao.GetStoryDataContract();
        }

        /// <summary>
        /// Returns a query, not a single id; the caller picks the row it needs.
        /// </summary>
        public IQueryable<RelaxStoryDataContract> GetStoryId()
        {
            return _newRefDao.GetStoryId();
        }

        public void Add(NEWS_REF story)
        {
            _newRefDao.Add(story);
        }
        public void Update(NEWS_REF story)
        {
            _newRefDao.Update(story);
        }

        /// <summary>
        /// Counts a view by id; the id is a long here, while Delete takes an int.
        /// </summary>
        public void UpdateView(long id)
        {
            _newRefDao.UpdateView(id);
        }

        public void Delete(int iId)
        {
            _newRefDao.Delete(iId);
        }
    }

}
