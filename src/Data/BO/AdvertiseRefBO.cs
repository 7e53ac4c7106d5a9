/*
 * Passes advertisement reads and writes straight through to one data-access object that is created
 * with the instance, and adds no checks of its own. Reads return query objects of data contracts,
 * while writes take the ADVERTISE_REF model entity.
 */
using System.Linq;
using Core.Contract.DataContract;
using Data.DAO;
using www.Models;

namespace Data.BO
{
    public class AdvertiseRefBO
    {
        /// <summary>
        /// Each instance builds its own DAO and keeps no other state.
        /// </summary>
        private readonly AdvertiseRefDAO _advertiseRefDao = new AdvertiseRefDAO();

        //Get
        public IQueryable<RelaxAdvertiseDataContract> GetAdvertiseDataContracts()
        {
            return _advertiseRefDao.GetData();
        }

        public IQueryable<RelaxAdvertiseDataContract> GetDataItem()
        {
            return _advertiseRefDao.GetDataItem();
        }

        //Add
        public void Add(ADVERTISE_REF advertise)
        {
            _advertiseRefDao.Add(advertise);
        }

        //Update
        public void Update(ADVERTISE_REF advertise)
        {
            _advertiseRefDao.Update(advertise);
        }

        //Delete
        public void Delete(int iId)
        {
            // Takes an int id and hands it on unchanged.
            _advertiseRefDao.Delete(iId);
        }
    }
}
