/*
 * Lists, searches, creates and saves certificates for the current arm on top of the generic model
 * list action. Filters live in the shared expressions dictionary, next to sortFields and the
 * scroller, and updateList, GetListForExcel and IsEmptyCertificateTable all read it. New,
 * templated and duplicated certificates take the arm and user from GlobalContextService and get
 * blank and reference numbers from CertificateManager. Status changes go through DoAction after
 * the uniqueness checks. Editor saves fill OK titles, then hand the model to setModel and
 * createModel or updateModel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using JalvaTor.Framework.action;
using JalvaTor.Framework.manager;
using JalvaTor.ZalsaLio.manager;
using JalvaTor.ZalsaLio.models;
using JalvaTor.Framework.util;
using JalvaTor.Framework.model;
using JalvaTor.Framework.service;
using JalvaTor.Framework.util.enumeration;
using log4net;
using JalvaTor.ZalsaLio.util.exception;
using JalvaTor.Framework.exception;



namespace JalvaTor.ZalsaLio.action
{
    public class CertificateListAction :
        AbstractModelListAction<Certificate>
    {
        public CertificateListAction()
            : base()
        {
            // The default order is descending on CreatedModified.
            setSort("CreatedModified", true, true, SortField.Order.DESC); 
            // The search's keys that are no property: the issue period is a range on Issued; the
            // others choose the search query or keep the dialog's state, and the generic query
            // leaves them out.
            expressions["IssuedFrom"] = new Expression(Condition.GTE, "Issued", false, false, null, null);
            expressions["IssuedTo"] = new Expression(Condition.LTE, "Issued", false, false, null, null);
            foreach (string key in new[] { "ContractExist", "CertificateItem.Title", "CertificateItem.Title.Or", "Producer.Title",
                "Producer.Title.Or", "RefYear", "RefNoBelmevelNr", "RefNoNr", "SenderList", "SenderListOr" })
            {
                // Each of these keys becomes its own expression name, with the SQLPROJECTION
                // condition.
                expressions[key] = new Expression(Condition.SQLPROJECTION, key, false, false, null, null);
            }
        }

        protected override void setDefaultExpressions()
        {
            // The base call runs first, so the ReferenceNo pattern set below replaces whatever the
            // base put there. With no current arm, the base value stays.
            base.setDefaultExpressions();
            Arm arm = GlobalContextService.GetCurrentArm();
            if (arm != null)
            {
                // Restricts the default list to reference numbers whose second to fourth
                // characters are the arm's Belmevel index padded to three digits, e.g. index 7
                // gives the pattern "_007%"; the leading "_" matches any single first character.
                getExpression("ReferenceNo").
                    ExpValue = "_" + arm.Belmevel.Idx.ToString("000") + "%";
            }
        }

        public Certificate GetNewModel()
        {
            // A missing arm or user throws AppException with a message key before any number is
            // generated, so a failed call uses up no blank or reference number.
            Arm arm = GlobalContextService.GetCurrentArm();
            
            if (null == arm)
            {
                throw new AppException("error_current_armundefined");
            }

            UserProfile authInfo = GlobalContextService.GetCurrentUser();

            if (null == authInfo)
            {
                throw new AppException("error_current_userundefined");
            }

            Certificate certificate = new Certificate();

            CertificateManager manager =
                (CertificateManager)this.getModelManager();

            certificate.Arm = arm;
            // The blank number comes from the manager for this arm. The reference number is drawn
            // from the arm's ReferenceNrStart..ReferenceNrEnd settings.
            certificate.BlankNo = manager.GenerateBlankNr(arm);
            
            certificate.ReferenceNo = manager.GenerateReferenceNr(arm,
                arm.ArmSettings.GetInt("ReferenceNrStart"),
                arm.ArmSettings.GetInt("ReferenceNrEnd"));
            
            // Issued is truncated to the start of today, but Prepared below keeps the full current
            // time; GetNewModelByTemplate truncates both.
            certificate.Issued = DateUtil.BeginOfDay(DateTime.Now);

            // Arm settings win when non-empty; otherwise the Belmevel title and the user's login
            // are used.
            certificate.BelmevelInfo = (String.IsNullOrEmpty(arm.ArmSettings.GetString("BelmevelInfo"))) ? arm.Belmevel.Title : arm.ArmSettings.GetString("BelmevelInfo");
            certificate.Expert = (String.IsNullOrEmpty(arm.ArmSettings.GetString("Expert"))) ? authInfo.Login : arm.ArmSettings.GetString("Expert");
            certificate.Prepared = DateTime.Now;
            return certificate;
            
        }

        public Certificate GetNewModelByTemplate(int certificateId, 
            String countryIssued)
        {
            Arm arm = GlobalContextService.GetCurrentArm();
            if (null == arm)
            {
                throw new AppException("error_current_armundefined");
            }

            UserProfile authInfo = GlobalContextService.GetCurrentUser();

            if (null == authInfo)
            {
                throw new AppException("error_current_userundefined");
            }

            CertificateManager manager =
                (CertificateManager)this.getModelManager();
            
            // An unknown id returns null rather than throwing, so callers must check the result.
            Certificate template = manager.findModelById(certificateId);

            if (null == template)
            {
                return null;
            }

            Certificate certificate = template.Clone();

            // The template's reference number is kept only when the template is spoiled and the
            // year part of its reference number equals the last digit of the current year;
            // otherwise a new one is generated.
            if (certificate.GetRefNoYNr() != DateUtil.GetLastNumOfYear()|| template.Status != (int)CertificateStatus.CORRUPTED)
            {
                certificate.ReferenceNo = manager.GenerateReferenceNr(arm,
                arm.ArmSettings.GetInt("ReferenceNrStart"),
                arm.ArmSettings.GetInt("ReferenceNrEnd"));
            }

            // A new blank number is generated in every case, even when the reference number is
            // kept. The status is reset to FORM.
            certificate.BlankNo = manager.GenerateBlankNr(arm);
            certificate.Status = (int)CertificateStatus.FORM;
            certificate.Arm = arm;
            certificate.Issued = DateUtil.BeginOfDay(DateTime.Now);
            certificate.Prepared = DateUtil.BeginOfDay(DateTime.Now);

            certificate.BelmevelInfo = (String.IsNullOrEmpty(arm.ArmSettings.GetString("BelmevelInfo"))) ? arm.Belmevel.Title : arm.ArmSettings.GetString("BelmevelInfo");
            certificate.Expert = (String.IsNullOrEmpty(arm.ArmSettings.GetString("Expert"))) ? authInfo.Login : arm.ArmSettings.GetString("Expert");
            
            // Clearing ContractSigned stops the copy from inheriting the template's signing time.
            certificate.ContractSigned = null;

            return certificate;

        }
        

        public override Certificate getNewModel()
        {
            // Returns a bare Certificate with no arm, numbers or defaults; GetNewModel is the path
            // that fills those.
            return new Certificate();
        }

        protected override IModelManager<Certificate> getModelManager()
        {
            // The casts to CertificateManager in this class operate on the object returned here.
            return CertificateManager.Instance;
        }

        protected override IList<Certificate> updateList()
        {
            Arm arm = GlobalContextService.GetCurrentArm();
            if (arm != null)
            {
                // The current arm always overwrites the Arm filter, which is why
                // IsEmptyCertificateTable calls base.updateList to query a different arm.
                getExpression("Arm").ExpValue = arm;
            }

            Object contractExistExp = getExpression("ContractExist").ExpValue;

            // The item and producer title values must be an IList or null; any other type makes
            // this cast throw InvalidCastException.
            System.Collections.IList listItem =
                (System.Collections.IList)getExpression("CertificateItem" +
                    ".Title").ExpValue;

            System.Collections.IList listProducers = (System.Collections.IList)getExpression("Producer" +
                    ".Title").ExpValue;

            // Only a non-empty item title list, a non-empty producer title list or any
            // ContractExist value selects the manager's search query. For example, a filter with
            // just RefYear set takes the base path, and an empty list counts the same as null.
            if ((listItem != null && listItem.Count > 0) ||
                (listProducers != null && listProducers.Count > 0) || contractExistExp!=null)
            {
                // The scroller returned by the manager replaces the current one, and its RetList
                // becomes the list that is kept and returned.
                this.scroller  = CertificateManager.Instance.
                    GetListForSearch(scroller, expressions, sortFields);
                list = scroller.RetList;
                return list;
            }

            return base.updateList();
        }

        /// <summary>
        /// Checks blank and reference number uniqueness, then applies the requested status. Returns
        /// null when newStatus is not ISSUED, CANCELED or CORRUPTED, and in that case nothing is
        /// saved.
        /// </summary>
        public Certificate DoAction(Certificate certificate,
            int newStatus, String expert)
        {
            // Stays null when newStatus matches none of the three branches.
            Certificate result = null;

            CertificateManager manager =
                (CertificateManager)this.getModelManager();


            // Both uniqueness checks run before the status is examined, so a duplicate number
            // throws AppValidateException even for an unsupported status.
            if (!manager.CheckUniqueBlankNo(certificate.BlankNo, false))
            {
                throw new AppValidateException
                    ("error_certificate_validate_blankNo_exsist");
            }


            // Reference number uniqueness is checked within the arm's Belmevel index, formatted to
            // three digits.
            if (!manager.CheckUniqueReferenceNo(certificate.ReferenceNo,
                certificate.Arm.Belmevel.Idx.ToString("000"), false))
            {
                throw new AppValidateException
                    ("error_certificate_validate_referenceNo_exsist");
            }

            // These are separate ifs rather than else-ifs; which manager call runs, if any,
            // depends only on newStatus.
            if (newStatus == (int)CertificateStatus.ISSUED)
            {
                result = manager.DoIssue(certificate, expert);

            }

            if (newStatus == (int)CertificateStatus.CANCELED)
            {
                // Cancel and spoil set Modified before calling the manager; issue does not.
                certificate.Modified = DateTime.Now;
                result = manager.DoCancel(certificate,expert);
            }
            if (newStatus == (int)CertificateStatus.CORRUPTED)
            {
                certificate.Modified = DateTime.Now;
                result = manager.DoCorrupt(certificate, expert);
            }

            return result;
        }

        /// <summary>
        /// Overwrites the Arm filter and reloads the list, so the current list is replaced as a
        /// side effect. The base query keeps the given arm, which this class's updateList would
        /// replace with the current one.
        /// </summary>
        public bool IsEmptyCertificateTable(Arm arm)
        {
            getExpression("Arm").ExpValue = arm;
            // The table counts as empty when the base query for that arm returns no rows.
            return base.updateList().Count == 0;
        }

        public void DeleteCertificates(Arm arm, DateTime cleanDate)
        {
            CertificateManager manager =
                (CertificateManager)this.getModelManager();
            // The manager does all of the deletion work for the arm and cleanDate.
            manager.DeleteCertificates(arm, cleanDate);
        }

        
        public void CreateArchive(string uploadPath, CertificateType type)
        {
        }



        public Certificate SimDocumentPrepare(Certificate certificate, int blankNo, 
            String refNo, CertificateType type)
        {
            // The user is checked for presence only; its value is not used below.
            Arm arm = GlobalContextService.GetCurrentArm();
            
            if (null == arm)
            {
                throw new AppException("error_current_armundefined");
            }

            UserProfile authInfo = GlobalContextService.GetCurrentUser();

            if (null == authInfo)
            {
                throw new AppException("error_current_userundefined");
            }

            // The passed certificate is changed in place and the same instance is returned.
            certificate.CertificateType = type;

            certificate.BlankNo = blankNo.ToString();
            certificate.ReferenceNo = refNo;

            certificate.Status = (int)CertificateStatus.FORM;

            
            // Unlike GetNewModel, these settings are copied without a fallback, so an empty
            // setting gives an empty BelmevelInfo or Expert.
            certificate.BelmevelInfo = arm.ArmSettings.GetString("BelmevelInfo");
            certificate.Expert = arm.ArmSettings.GetString("Expert");

            // InitCertificateForGui returns its argument as it is, so the result is the
            // certificate prepared above.
            return InitCertificateForGui(certificate);
        }

        public Certificate ImportCertificateFromWord(string filePath, int blankNo,
            String refNo, CertificateType type, String countryIssued)
        {
            return null;
        }

        public IList<String> GetListItemForGui()
        {
            return new List<String>();
        }
        public String InsertNewItemForGui(Certificate certificate, String item)
        {

            return "";
        }
        public String AddNewItemForGui(int pageNr)
        {
            return "";
        }

        public String AddNewItemForGui(Certificate certificate)
        {
            return "";
        }

        public Certificate InitCertificateForGui(Certificate certificate)
        {

            return certificate;
        }

        public String AddNewSubItemForGui(int pageNr, string fieldName,
            String value, String separateItem)
        {
            return "";
        }

        public String AddFirstNewSubItemForGui(int pageNr,
            Hashtable values, String separateItem)
        {
            return "";
        }

        public String GetNextSubItem(String subItem)
        {
            return "";
        }

        public String GetPrevSubItem(String subItem)
        {
            return "";
        }

        public String GetPrevItem(Certificate certificate, String subItem)
        {
            return "";
        }

        public IList<String> GetAllNextSubItemAfterThis(String subItem)
        {
            return new List<String>();
        }

        public void DeleteSubItem(String subItem)
        {
        }

        public void DeleteItem(string subItem)
        {
        }

        public String MergeSubItems(String subItem1, String subItem2)
        {
            // Returns null if either argument is null; otherwise it returns subItem1 and drops
            // subItem2.
            if (subItem1 == null || subItem2 == null)
            {
                return null;
            }
            return subItem1;
        }

        public bool IsFreeReferenceNrInRange(Arm arm, int refNrStart, int refNrEnd)
        {
            // The range must have start below end, so a single-value range such as 100..100 is
            // rejected.
            if (refNrStart >= refNrEnd)
            {
                throw new ReferenceNrGenerateException("error_wrong_referencenr_range");
            }

            CertificateManager cm = (CertificateManager)this.getModelManager();

            int number = cm.GenerateNextReferenceNr(arm, refNrStart, refNrEnd);

            // Both bounds are inclusive. For example, with range 100..200, a next number of 200
            // gives true and 201 gives false.
            return number >= refNrStart && number<=refNrEnd;
        }

        public void GetRelatedCertificates(Certificate certificate)
        {
            // The result replaces the list field instead of being returned, so callers read it
            // from the action's list.
            list = ((CertificateManager)this.getModelManager()).GetRelatedCertificates(certificate);
        }
        
        public Certificate CreateDuplicateCertificate(int id)
        {
            Arm arm = GlobalContextService.GetCurrentArm();
            if (null == arm)
            {
                throw new AppException("error_current_armundefined");
            }

            UserProfile authInfo = GlobalContextService.GetCurrentUser();
            if (null == authInfo)
            {
                throw new AppException("error_current_userundefined");
            }

            CertificateManager manager =
                (CertificateManager)this.getModelManager();
            
            Certificate newCertificate = manager
                .GetDuplicateCertificate(id);

            // Only the arm and the two numbers are replaced here; status, dates and expert stay as
            // GetDuplicateCertificate returned them.
            newCertificate.Arm = arm;
            newCertificate.ReferenceNo = manager.GenerateReferenceNr(arm,
                arm.ArmSettings.GetInt("ReferenceNrStart"),
                arm.ArmSettings.GetInt("ReferenceNrEnd"));
            newCertificate.BlankNo = manager.GenerateBlankNr(arm);

            return newCertificate;
        }


        public void SaveCertificateFromEditor(Certificate certificate)
        {
            // An Id of 0 marks a certificate that has not been saved yet.
            bool isNew = certificate.Id == 0;

            CertificateManager cm =
                (CertificateManager)this.getModelManager();
            
            // Validation runs before OK titles are filled and before anything is saved.
            cm.ValidateBeforeSave(certificate, isNew);

            OkcodManager okcodManager = OkcodManager.Instance;

            //Dictionary of (okcode,oktitle)
            Dictionary<string, string> allOkCodeDictionary
                = okcodManager.GetAllOkCode();


            string currentOkTitle;
            foreach (CertificateItem item in certificate.Items)
            {
                // An item's OkTitle is overwritten only when its code is non-empty and found in
                // the dictionary; a code that is not found keeps its current title.
                if (!String.IsNullOrEmpty(item.Code)
                    && allOkCodeDictionary.TryGetValue(item.Code, out currentOkTitle))
                {
                    item.OkTitle = currentOkTitle;
                }
            }

            //save cert to db
            if(isNew)
            {
                // setModel comes first because createModel and updateModel take no argument and
                // act on the model set here.
                setModel(certificate);
                createModel();
            }
            else
            {
                // Modified is stamped only on updates; new certificates are created without it.
                certificate.Modified = DateTime.Now;
                setModel(certificate);
                updateModel();
            }
        }

        public void SetContractSigned(Certificate certificate)
        {
            DateTime? now = DateTime.Now;
            
            // Toggles signing: an unsigned certificate gets the current time, and a signed one has
            // ContractSigned cleared to null.
            certificate.ContractSigned = (certificate.IsContractSigned == false) ? now : null;

            CertificateManager cm = CertificateManager.Instance;

            // Saves through updateModelWithoutValidate, so this skips ValidateBeforeSave and
            // leaves Modified unchanged.
            cm.updateModelWithoutValidate(certificate);
            return;
        }


        public IList<Certificate> GetListForExcel()
        {
            // Uses the same expressions and sortFields as the list but no scroller. It does not go
            // through updateList, so the Arm filter is whatever was last set.
            return CertificateManager.Instance.
                GetListForExcel(expressions,
                    sortFields);
        }

        public IDictionary<string, Expression> GetExpressions() 
        {
            // Returns the live dictionary, not a copy, so a caller's changes apply to the next
            // query.
            return expressions;
        }
    }
}
