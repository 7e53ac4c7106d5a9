/*
 * Passes the language query from one LanguageDAO, created with the instance, through unchanged.
 */
using System.Linq;
using www.Core.Contract.DataContract;
using www.Data.DAO;

namespace www.Data.BO
{
    public class LanguageBO
    {
        private readonly LanguageDAO _languageDao = new LanguageDAO();

        //Get
        public IQueryable<RelaxLanguageDataContract> GetLanguageDataContracts()
        {
            return _languageDao.GetLanguageDataContracts();
        }

    }
}
