/*
 * Reads and writes meme and rage-comic image rows by their numeric id, and projects them into data
 * contracts that callers can filter further before the query runs.
 */
using System;
using System.Linq;
using Core.Contract.DataContract;
using www.Models;

namespace Data.DAO
{
    public class RageComic_MemeDAO 
    {
        private readonly RelaxDataContext _context = new RelaxDataContext();

        public IQueryable<RelaxRagcomicMemeDataContract> GetRelaxRagcomicMemeDataContracts()
        {
            // The projection stays an IQueryable, so it reaches the database only when enumerated,
            // and a null type is mapped to 0.
            var lst = _context.MEME_RAGCOMICs.Select(c => new RelaxRagcomicMemeDataContract
            {
                Id = Convert.ToInt32(c.id),
                Image = c.image,
                Type = Convert.ToInt32(c.type ?? 0),
                Active = Convert.ToInt32(c.active)
            });
            return lst;
        }
        public void Add(MEME_RAGCOMIC memeRagcomic)
        {
            _context.MEME_RAGCOMICs.InsertOnSubmit(memeRagcomic);
            _context.SubmitChanges();
        }
        public void Update(MEME_RAGCOMIC memeRagcomic)
        {
            // When no row has the id, nothing is changed or submitted and the caller gets no
            // signal of it.
            var lst = _context.MEME_RAGCOMICs.Where(c => c.id == memeRagcomic.id);
            if (lst.Any())
            {
                var data = lst.FirstOrDefault();
                if (data != null)
                {
                    data.image = memeRagcomic.image;
                    data.type = memeRagcomic.type;
                    data.active = memeRagcomic.active;
                }
                _context.SubmitChanges();
            }
        }
        public void Delete(long sId)
        {
            var lst = _context.MEME_RAGCOMICs.Where(c => c.id == sId);
            if (lst.Any())
            {
                // Only the first row with the id is deleted.
                _context.MEME_RAGCOMICs.DeleteOnSubmit(lst.FirstOrDefault());
                _context.SubmitChanges();
            }
        }
    }
}
