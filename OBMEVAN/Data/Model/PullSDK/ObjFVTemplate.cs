/*
 * Holds one template record as plain fields behind get/set properties, with no validation,
 * conversion or link between members, so any value a caller assigns is returned unchanged.
 */
namespace OBMEVAN.Data.Model.PullSDK
{
    public class ObjFVTemplate
    {
        /// <summary>
        /// Until set, the int fields read as zero and the string fields as null, so readers should
        /// handle unset values.
        /// </summary>
        private int size;
        private string pin2;
        private int fingerID;
        private int duress;
        private string userCode;
        private string fv;
        private int fvIdIndex;

        public int Size
        {
            get { return this.size; }
            set { this.size = value; }
        }

        public string Pin2
        {
            get { return this.pin2; }
            set { this.pin2 = value; }
        }

        public int FingerID
        {
            get { return this.fingerID; }
            set { this.fingerID = value; }
        }

        public int Duress
        {
            get { return this.duress; }
            set { this.duress = value; }
        }

        public string UserCode
        {
            get { return this.userCode; }
            set { this.userCode = value; }
        }

        public string Fv
        {
            get { return this.fv; }
            set { this.fv = value; }
        }

        /// <summary>
        /// The property name differs from its backing field name, so a search for one will not find
        /// the other.
        /// </summary>
        public int Fv_ID_Index
        {
            get { return this.fvIdIndex; }
            set { this.fvIdIndex = value; }
        }
    }
}
