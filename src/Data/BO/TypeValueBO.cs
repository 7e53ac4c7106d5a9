using Data.DAO;
using www.Models;

namespace Data.BO
{
    /// <summary>
    /// Handles per-language type values, keyed by id plus language code.
    /// </summary>
    public class TypeValueBO
    {
        private readonly TypeValueDAO _typeDao = new TypeValueDAO();

        //Add
        public void Add(TYPE_VALUE type)
        {
            _typeDao.Add(type);
        }

        //Update
        public bool Update(TYPE_VALUE type)
        {
            return _typeDao.Update(type);
        }

        //Delete
        public void Delete(long iId, long iLanguageCode)
        {
            _typeDao.Delete(iId, iLanguageCode);
        }
    }
}
