using System.Linq;
using Core.Contract.DataContract;
using Data.DAO;
using www.Models;

namespace Data.BO
{
    /// <summary>
    /// Passes category requests to CategoryRefDAO.
    /// </summary>
    public class CategoryRefBO
    {
        private readonly CategoryRefDAO _category = new CategoryRefDAO();

        //Get
        public IQueryable<RelaxCategoryDataContract> GetCategoryDataContracts()
        {
            return _category.GetCategoryDataContracts();
        }

        //Get
        public IQueryable<RelaxCategoryDataContract> GetCategoryDataContract()
        {
            return _category.GetCategoryDataContract();
        }

        //Add
        public void Add(CATEGORY_REF category)
        {
            _category.Add(category);
        }

        //Update
        public void Update(CATEGORY_REF category)
        {
            _category.Update(category);
        }

        //Delete
        public void Delete(int iId)
        {
            _category.Delete(iId);
        }
    }
}
