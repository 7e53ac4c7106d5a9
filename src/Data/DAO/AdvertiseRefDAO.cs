/*
 * Reads and writes advertisement records through one RelaxDataContext that each instance creates
 * and all its methods share. GetData pairs each ADVERTISE_REF with its ADVERTISE_VALUE rows into
 * full contracts, GetDataItem projects only id and order, and Add, Update and Delete change
 * ADVERTISE_REF rows and submit at once.
 */
using System;
using System.Linq;
using www.Models;
using Core.Contract.DataContract;
namespace Data.DAO
{
    public class AdvertiseRefDAO
    {
        private readonly RelaxDataContext _context = new RelaxDataContext();

        public IQueryable<RelaxAdvertiseDataContract> GetData()
        {
            // Inner join on a.id = v.advertiseid: an ad with two value rows yields two contracts,
            // and an ad with none yields nothing.
            var data = _context.ADVERTISE_REFs.Join(_context.ADVERTISE_VALUEs, a =>
                                     a.id, v => v.advertiseid,
                                (a, v) => new RelaxAdvertiseDataContract
                                {
                                    Id = Convert.ToInt32(a.id),

                                    Name = v.name,
                                    Image = v.image,
                                    Link = v.link,
                                    Target = v.target,
                                    Decription = v.decription,
                                    Ord = Convert.ToInt32(a.ord),
                                    Active = Convert.ToInt32(v.active),
                                    Type = Convert.ToInt32(a.type),
                                    Price = Convert.ToDouble(v.Price),
                                    FromDate = Convert.ToDateTime(v.FromDate),
                                    ToDate = Convert.ToDateTime(v.ToDate),
                                    Languagecode = Convert.ToInt32(v.languagecode),
                                });
            // Distinct drops contracts whose projected fields are all equal.
            return data.Distinct();
        }
        public IQueryable<RelaxAdvertiseDataContract> GetDataItem()
        {
            // No join here, so every ADVERTISE_REF appears even without value rows, with only Id
            // and Ord filled.
            var data = _context.ADVERTISE_REFs.Select(a =>
                new RelaxAdvertiseDataContract
                {
                    Id = Convert.ToInt32(a.id),
                    Ord = Convert.ToInt32(a.ord),
                });
            return data;
        }

        public void Add(ADVERTISE_REF advertise)
        {
            _context.ADVERTISE_REFs.InsertOnSubmit(advertise);
            _context.SubmitChanges();
        }

        public void Update(ADVERTISE_REF advertise)
        {
            // Only ord and type are copied onto the stored row; an id with no match leaves the
            // database untouched.
            var newUpdate = _context.ADVERTISE_REFs.FirstOrDefault(a => a.id == advertise.id);
            if (newUpdate != null)
            {
                newUpdate.ord = advertise.ord;
                newUpdate.type = advertise.type;
                _context.SubmitChanges();
            }
        }

        public void Delete(long iId)
        {
            // A missing id is ignored, with no exception and no submit.
            var advertise = _context.ADVERTISE_REFs.FirstOrDefault(a => a.id == iId);
            if (advertise != null)
            {
                _context.ADVERTISE_REFs.DeleteOnSubmit(advertise);
                _context.SubmitChanges();
            }
        }
    }
}
