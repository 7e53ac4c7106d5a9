/*
 * Holds one staff record's fields for serialization, including pay figures kept as doubles.
 * LoginId and UserName tie the record to a login entry.
 */
using System;
using System.Runtime.Serialization;

namespace Core.Contract.DataContract
{
    [DataContract]
    public class RelaxStaffDataContract
    {
        [DataMember]
        public long Id;

        [DataMember]
        public string Name;

        [DataMember]
        public string Image;

        [DataMember]
        public int Gender;

        [DataMember]
        public DateTime Birthday;

        /// <summary>
        /// Identification is an int, so it holds whole numbers only, within the Int32 range.
        /// </summary>
        [DataMember]
        public int Identification;

        [DataMember]
        public string Tel;

        [DataMember]
        public string Degree;

        [DataMember]
        public string Ministry;

        [DataMember]
        public double SalaryRatio;

        [DataMember]
        public double Salary;

        [DataMember]
        public double Allowance;

        [DataMember]
        public string Hometown;

        /// <summary>
        /// DateBegin and DateEnd are value types and read as DateTime.MinValue when never set.
        /// </summary>
        [DataMember]
        public DateTime DateBegin;

        [DataMember]
        public DateTime DateEnd;

        [DataMember]
        public string Email;

        [DataMember]
        public int Active;

        [DataMember]
        public long LoginId;

        [DataMember]
        public string UserName;
    }
}
