/*
 * Forwards add, update and delete calls for TYPE_VALUE entities to one DAO held by the instance.
 */
using Data.DAO;
using www.Models;

namespace Data.BO
{
    public class TypeValueBO
    {
        private readonly TypeValueDAO _typeValueDao = new TypeValueDAO();

        //Add
        public void Add(TYPE_VALUE type)
        {
            _typeValueDao.Add(type);
        }

        //Update
        public bool Update(TYPE_VALUE type)
        {
            // Returns the DAO's bool result unchanged.
            return _typeValueDao.Update(type);
        }

        //Delete
        public void Delete(long iId, long iLanguageCode)
        {
            _typeValueDao.Delete(iId, iLanguageCode);
        }
    }
}
