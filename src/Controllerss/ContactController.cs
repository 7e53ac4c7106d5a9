/*
 * Copies contact data contracts field by field onto CONTACT entities and passes them to one
 * business object, with each public method inside its own TransactionScope. Add returns the id
 * read back from the entity after the BO's Add. Update sends an entity carrying the contract's Id.
 * Delete removes each listed id within one scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using Core.Contract.DataContract;
using Data.BO;
using www.Models;

namespace Controllerss
{
    public class ContactController
    {
        private readonly ContactBO _contactBo = new ContactBO();

        public IQueryable<RelaxContactDataContract> GetContactDataContracts()
        {
            using (var scope = new TransactionScope())
            {
                IQueryable<RelaxContactDataContract> contactDataContracts = _contactBo.GetAllContactDataContracts();
                scope.Complete();
                return contactDataContracts;
            }
        }

        public long Add(RelaxContactDataContract contactDataContract)
        {
            using (var scope = new TransactionScope())
            {
                int iId = 0;
                // The contract's Email maps to the entity's mail property; no field is validated
                // or defaulted here.
                CONTACT contact = new CONTACT
                {
                    name = contactDataContract.Name,
                    company = contactDataContract.Company,
                    address = contactDataContract.Address,
                    tel = contactDataContract.Tel,
                    mail = contactDataContract.Email,
                    title = contactDataContract.Title,
                    detail = contactDataContract.Detail,
                    decription = contactDataContract.Decription,
                    date = contactDataContract.Date,
                    isanswer = contactDataContract.IsAnswer,
                    type = contactDataContract.Type,
                    active = contactDataContract.Active
                };
                _contactBo.Add(contact);
                // The id is whatever the BO's Add leaves on the entity; Convert.ToInt32 throws
                // OverflowException when it exceeds int range, leaving the scope uncommitted.
                iId = Convert.ToInt32(contact.id);
                scope.Complete();
                return iId;
            }
        }

        public bool Update(RelaxContactDataContract contactDataContract)
        {
            using (var scope = new TransactionScope())
            {
                // Every field is copied, so a null or default value in the contract reaches Update
                // as is; true is returned whenever Update does not throw.
                CONTACT contact = new CONTACT
                {
                    id = Convert.ToInt32(contactDataContract.Id),
                    name = contactDataContract.Name,
                    company = contactDataContract.Company,
                    address = contactDataContract.Address,
                    tel = contactDataContract.Tel,
                    mail = contactDataContract.Email,
                    title = contactDataContract.Title,
                    detail = contactDataContract.Detail,
                    decription = contactDataContract.Decription,
                    date = contactDataContract.Date,
                    isanswer = contactDataContract.IsAnswer,
                    type = contactDataContract.Type,
                    active = contactDataContract.Active
                };
                _contactBo.Update(contact);
                scope.Complete();
                return true;
            }
        }

        public bool Delete(List<long> lId)
        {
            // If any Delete throws, Complete is skipped and the ambient transaction is not
            // committed; an empty list returns true with no calls.
            using (var scope = new TransactionScope())
            {
                foreach (long i in lId)
                {
                    _contactBo.Delete(i);
                }
                scope.Complete();
                return true;
            }
        }
    }
}
