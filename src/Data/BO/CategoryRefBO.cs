/*
 * Forwards category reads and writes to one CategoryRefDAO created with the instance, and adds no
 * logic. Writes take the CATEGORY_REF model entity.
 */
using System.Linq;
using Core.Contract.DataContract;
using Data.DAO;
using www.Models;

namespace Data.BO
{
    public class CategoryRefBO
    {
        private readonly CategoryRefDAO _categoryRefDao = new CategoryRefDAO();

        //Get
        public IQueryable<RelaxCategoryDataContract> GetCategoryDataContracts()
        {
            // The plural and singular getters are not overloads. Each calls the DAO method of
            // matching name, so each returns whatever that DAO query selects.
            return _categoryRefDao.GetCategoryDataContracts();
        }

        //Get
        public IQueryable<RelaxCategoryDataContract> GetCategoryDataContract()
        {
            return _categoryRefDao.GetCategoryDataContract();
        }

        //Add
        public void Add(CATEGORY_REF category)
        {
            _categoryRefDao.Add(category);
        }

        //Update
        public void Update(CATEGORY_REF category)
        {
            _categoryRefDao.Update(category);
        }

        //Delete
        public void Delete(int iId)
        {
            _categoryRefDao.Delete(iId);
        }
    }
}
