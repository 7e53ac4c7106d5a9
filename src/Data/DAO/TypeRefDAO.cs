/*
 * Reads and writes type reference rows through one LINQ to SQL context per instance. The query
 * methods return deferred IQueryable projections, which run against that context only when
 * enumerated. Add, Update and Delete commit at once with SubmitChanges.
 */
using System;
using System.Linq;
using System.Web;
using Core.Contract.DataContract;
using www.Models;

namespace Data.DAO
{
    public class TypeRefDAO
    {
        /// <summary>
        /// Shared by every method here, so queries returned earlier still depend on it.
        /// </summary>
        RelaxDataContext _context = new RelaxDataContext();
        public IQueryable<RelaxTypeDataContract> GetTypeDataContracts()
        {
            var types = _context.TYPE_REFs;
            var typeValues = _context.TYPE_VALUEs;
            // An inner join on id = typeid drops types with no value rows. A type with two value
            // rows, such as two language codes, yields two contracts with the same Id.
            var relaxTypes = types
                   .Join(typeValues, t => t.id, v => v.typeid,
                          (t, v) => new RelaxTypeDataContract
                          {
                              Id = Convert.ToInt32(t.id),
                              Name = v.name,
                              Tag = v.tag,
                              Active = Convert.ToInt32(t.active),
                              Ord = Convert.ToInt32(t.ord),
                              Decription = v.decription,
                              Languagecode = Convert.ToInt32(v.languagecode)
                          }
                          );
            return relaxTypes;
        }

        public IQueryable<RelaxTypeDataContract> GetTypeDataContract()
        {
            var types = _context.TYPE_REFs;
            // Only Id, Active and Ord are filled, and the other fields keep their defaults.
            var relaxTypes = types
                   .Select(t => new RelaxTypeDataContract
                   {
                       Id = Convert.ToInt32(t.id),
                       Active = Convert.ToInt32(t.active),
                       Ord = Convert.ToInt32(t.ord)
                   }
                          );
            return relaxTypes;
        }

        public void Add(TYPE_REF type)
        {
            _context.TYPE_REFs.InsertOnSubmit(type);
            _context.SubmitChanges();
        }

        public void Update(TYPE_REF type)
        {
            var result = _context.TYPE_REFs.FirstOrDefault(p => p.id == type.id);
            // Only ord and active are copied from the argument, and an unknown id changes nothing.
            if (result != null)
            {
                result.ord = type.ord;
                result.active = type.active;
                _context.SubmitChanges();
            }
        }

        public void Delete(long iId)
        {
            var result = _context.TYPE_REFs.FirstOrDefault(p => p.id == iId);
            // A missing id is ignored, not reported.
            if (result != null)
            {
                _context.TYPE_REFs.DeleteOnSubmit(result);
                _context.SubmitChanges();
            }
        }

    }
}
