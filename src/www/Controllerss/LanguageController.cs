/*
 * Exposes the language list from its business object, fetched inside a TransactionScope that is
 * completed before the query is returned.
 */
using System.Linq;
using System.Transactions;
using www.Core.Contract.DataContract;
using www.Data.BO;

namespace www.Controllerss
{
    public class LanguageController
    {
        #region ========== Variable ==========
        private readonly LanguageBO _languageBo = new LanguageBO();
        #endregion

        #region ========== Functions ==========
        public IQueryable<RelaxLanguageDataContract> GetLanguageDataContracts()
        {
            using (var transactionScope = new TransactionScope())
            {
                // Returned unchanged; callers get whatever IQueryable the business object
                // produces.
                var languages = _languageBo.GetLanguageDataContracts();
                transactionScope.Complete();

                return languages;
            }
        }
        #endregion
    }
}
