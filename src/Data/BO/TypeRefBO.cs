/*
 * Holds its own TypeRefDAO and relays reads of RelaxTypeDataContract sequences and writes of
 * TYPE_REF entities through it, one call per method.
 */
using Core.Contract.DataContract;
using Data.DAO;
using System.Linq;
using Core;
using Data;
using www.Models;



namespace Data.BO
{
    /// <summary>
    /// Passes content type requests to TypeRefDAO unchanged.
    /// </summary>
    public class TypeRefBO
    {
        /// <summary>
        /// Each TypeRefBO creates and keeps its own DAO.
        /// </summary>
        private readonly TypeRefDAO _typeDao = new TypeRefDAO();
        public IQueryable<RelaxTypeDataContract> GetTypeDataContracts()
        {
            return _typeDao.GetTypeDataContracts();
        }

        /// <summary>
        /// Calls a different DAO query from GetTypeDataContracts; both return sequences.
        /// </summary>
        public IQueryable<RelaxTypeDataContract> GetTypeDataContract()
        {
            return _typeDao.GetTypeDataContract();
        }

        public void Add(TYPE_REF type)
        {
            _typeDao.Add(type);
        }
        public void Update(TYPE_REF type)
        {
            _typeDao.Update(type);
        }
        public void Delete(int iId)
        {
            _typeDao.Delete(iId);
        }
    }

}
