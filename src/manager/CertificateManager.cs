/*
 * Stores, queries and changes Certificate records through NHibernate, using one shared manager
 * instance built on the inherited OrmModelManager operations such as getList, createModel and
 * updateModel. The overridden create and update methods set Sync to 0, so the unsync queries (sync
 * = 0, status other than 12) pick a record up again, and only UpdateSyncCertificate sets it to 1.
 * Reference and blank numbers are generated and checked for uniqueness before saving, and issuing
 * runs ValidateBeforeSave plus item checks first. Duplicates are linked through DuplicateFor and
 * HasDuplicate, which creation, corruption and deletion keep in step. Search uses either
 * hand-built HQL with named parameters or NHibernate criteria, both with the same scroller paging
 * clamp, and FillSearchCertificate keeps per-certificate producer and product search rows in line
 * with the certificate's contents.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using log4net;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.SqlCommand;
using NHibernate.Transform;
using NHibernate.Type;
using NHibernate.Util;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.util;
using JalvaTor.Framework.model;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.util.util;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.Framework.service;
using JalvaTor.ZalsaLio.models;
using JalvaTor.ZalsaLio.util;
using Expression = JalvaTor.Framework.util.Expression;


namespace JalvaTor.ZalsaLio.manager
{
    /// <summary>
    /// Менеджер орм модели Certificate. Через него хранятся все методы, работающие
    /// с сущностью Certificate.
    /// </summary>
    public class CertificateManager : OrmModelManager<Certificate>, ICertificateManager
    {
        #region ======  Методы  ======

        /// <summary>
        /// Создает менеджер
        /// </summary>
        /// <returns> Созданный менеджер </returns>
        public static CertificateManager Instance
        {
            get
            {
                // Returns the single instance held in Nested's static readonly field; the runtime
                // runs that type's initializer once, so every caller gets the same manager and its
                // inherited session handling.
                return Nested.CertificateManager;
            }
        }

        /// <summary>
        /// Возрвщает полное имя класса модели, которая управляется данным менеджером 
        /// (с полным пакетом).
        /// </summary>
        /// <returns> Класс модели, управляемой данным менеджером </returns>
        public override Type getModelClass()
        {
            return typeof(Certificate);
        }

      
        /// <summary>
        /// Picks one arm's certificates still waiting to be sent: status other than 12 and Sync
        /// equal to 0, the value that createModel and the update overrides set.
        /// </summary>
        public IList<Certificate> GetListForPost(Arm arm)
        {
            try
            {
                ICollection<Expression> expressions = new List<Expression>();
                expressions.Add(new Expression(Condition.NEQ, "Status", false, false, null, 12));
                expressions.Add(new Expression(Condition.EQ, "Arm", false, false, null, arm));
                // Sync is passed as an unsigned 0 here, while the native queries further down test
                // sync=0 directly; records marked 1 by UpdateSyncCertificate are left out.
                expressions.Add(new Expression(Condition.EQ, "Sync", false, false, null, (uint)0));
                return getList(null, expressions, null).RetList;
            }
            catch (AppException ex)
            {
                // AppException is rethrown unchanged; any other exception type propagates as it
                // is, because there is no other catch.
                throw ex;
            }
        }

        /// <summary>
        /// Returns all of an arm's certificates whose Created is on or after certLastDate, boundary
        /// included, whatever their status or Sync flag.
        /// </summary>
        public IList<Certificate> GetListByCreationDate(Arm arm, DateTime certLastDate)
        {
            ICollection<Expression> expressions = new List<Expression>();
            expressions.Add(new Expression(Condition.GTE, "Created", false, false, null, certLastDate));
            expressions.Add(new Expression(Condition.EQ, "Arm", false, false, null, arm));
            return getList(null, expressions, null).RetList;
        }
        
        /// <summary>
        /// Uses the same filter as GetListForPost without the Sync test, so certificates already
        /// marked synced are included too; only status 12 is excluded.
        /// </summary>
        public IList<Certificate> GetListForUploadInFile(Arm arm)
        {
            ICollection<Expression> expressions = new List<Expression>();
            expressions.Add(new Expression(Condition.NEQ, "Status", false, false, null, 12));
            expressions.Add(new Expression(Condition.EQ, "Arm", false, false, null, arm));
            return getList(null, expressions, null).RetList;
        }

        /// <summary>
        /// Проверяет, существует ли сертификат с указанным номером бланка.
        /// Возвращает сертификат, если он уже существует
        /// </summary>
        /// <param name="arm">АРМ-источник сертификата</param>
        /// <param name="blankNr">Заполняемый номер бланка проверяемого сертификата </param>
        /// <returns>Найденный сертификат или Null</returns>
        public Certificate GetByBlankNr(Arm arm, string blankNr)
        {
            // Filters on arm and blank number together; the fourth Expression argument is true
            // here, unlike GetCertificateByBlankNr, which otherwise builds the same filter.
            ICollection<Expression> expressions = new List<Expression>() 
            {
                new Expression(Condition.EQ, "Arm", false, false, null, arm),
                new Expression(Condition.EQ, "BlankNo", false, true, null, blankNr),
            };

            // When several certificates match, only the first one in the list from getList is
            // returned; an empty or null list gives null.
            IList<Certificate> certificates = getList(null, expressions, null).RetList;
            if (certificates != null && certificates.Count > 0)
            {
                return certificates[0];
            }
            return null;
        }

        /// <summary>
        /// Выбирает сертификаты с id из переданного списка
        /// </summary>
        /// <param name="list">список id</param>
        /// <returns>Список сертификтов</returns>
        public IList<Certificate> GetListByIdList(IList<int> list)
        {
            ICollection<Expression> expressions = new List<Expression>();
            // A single IN condition on Id with the whole list passed as one value; the result
            // holds only the ids that exist.
            expressions.Add(new Expression(Condition.IN, "Id", false, false, null, list));
            return getList(null, expressions, null).RetList;
        }

        /// <summary>
        /// Удаляет сертификаты, созданные не позднее указанной даты.
        /// </summary>
        /// <param name="arm">Arm, для которого надо удалить сертификаты</param>
        /// <param name="cleanDate">Дата, по которую сертификаты нужно почистить.</param>
        public void DeleteCertificates(Arm arm, DateTime cleanDate)
        {
            try
            {
                // Deletes by HQL in one transaction every certificate of the arm whose Created is
                // on or before cleanDate, the boundary date included.
                ISession session = this.SessionManager.GetSession();

                SessionManager.BeginTransaction();
                // The positional parameters are typed explicitly, Arm as an entity and cleanDate
                // as a DateTime, so NHibernate binds the arm by its identifier.
                session.Delete("FROM Certificate cert WHERE cert.Arm = ? AND cert.Created <= ?",
                                new object[] { arm,  cleanDate },
                                new IType[] { NHibernateUtil.Entity(typeof(Arm)), NHibernateUtil.DateTime });

                // The flush sends the pending deletes to the database before the commit, and the
                // session is closed only on this success path.
                SessionManager.GetSession().Flush();
                SessionManager.CommitTransaction();
                session.Close();

            }
            catch (AppException ex)
            {
                // An AppException leaves without rollback or session close; only other exceptions
                // take the rollback branch below.
                throw ex;
            }
            catch (Exception ex1)
            {
                // For any other failure the transaction is rolled back and the session closed
                // before the error is wrapped as system_error.
                SessionManager.RollbackTransaction();
                SessionManager.CloseSession();
                throw new AppException("system_error", ex1);
            }
        }

        /// <summary>
        /// Получить список сертификатов по расширеному поиску
        /// </summary>
        public Scroller<Certificate> GetListByGoods(Scroller<Certificate> scroller, ICollection<Expression> expressions,
            ICollection<SortField> sorts, IList goodsList, string goodsCriteria, bool orCondition)
        {
            // Builds HQL by hand. The same WHERE text follows both a count query and a row query,
            // so both see exactly the same conditions and parameters; Certificate and
            // CertificateSearch rows are paired by equal Id.
            string queryString = "SELECT c From Certificate c, CertificateSearch cs, Arm a";
            string strQueryRowCount = "SELECT count(*) From Certificate c, CertificateSearch cs, Arm a";
            string query = " WHERE c.Id = cs.Id ";
            try
            {
                foreach (Expression expression in expressions)
                {
                    // Skips expressions with a null value or a SQL projection; AddQueryParams
                    // applies the same test, which keeps the conditions written here and the
                    // parameters bound there in step.
                    if ((expression.ExpValue != null) && (expression.FieldCondition != Condition.SQLPROJECTION))
                    {

                        // produceCriterionForNative writes the condition against alias c.
                        // AddQueryParams binds the names FieldName, FieldName plus From for GTE
                        // and FieldName plus To for LTE, so the generated text has to use those
                        // same parameter names.
                        query += " and " + Expression.produceCriterionForNative(expression, "c");
                    }
                }
                if (goodsList != null)
                {

                    query += " and (";
                    // Each good becomes its own numbered parameter, Good0, Good1 and so on, joined
                    // by and or by or. Example with two goods and orCondition true: and (
                    // lower(cs.GoodTitle) like :Good0 or lower(cs.GoodTitle) like :Good1).
                    if (!orCondition)
                    {
                        for (int i = 0; i < goodsList.Count; i++)
                        {
                            if (i == 0)
                            {
                                query += " lower(cs.GoodTitle) like :Good" + i.ToString();
                            }
                            else
                            {
                                query += " and lower(cs.GoodTitle) like :Good" + i.ToString();
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < goodsList.Count; i++)
                        {
                            if (i == 0)
                            {
                                query += " lower(cs.GoodTitle) like :Good" + i.ToString();
                            }
                            else
                            {
                                query += " or lower(cs.GoodTitle) like :Good" + i.ToString();
                            }
                        }

                    }

                    query += ")";
                }

                if (!string.IsNullOrEmpty(goodsCriteria))
                {
                    // The match ignores case because the column is lowered here and AddQueryParams
                    // lowers the bound pattern too.
                    query += " and lower(cs.Criteria) like :Criteria";
                }

                // Uses the session of the global NHibernateSessionManager singleton directly; this
                // method opens no transaction and does not close the session.
                NHibernateSessionManager sessionManager = NHibernateSessionManager.Instance;
                ISession session = sessionManager.GetSession();
                IQuery queryCount = session.CreateQuery(strQueryRowCount + query);
                AddQueryParams(queryCount, expressions, goodsList, goodsCriteria);
                // The count query runs only when the scroller asks for it. Otherwise AllRowCount
                // keeps whatever value the scroller already holds, and that value drives the
                // paging clamp below. A null count becomes 0.
                if (scroller.GetAllRowCount) //scroller просит все записи?
                {
                    object total = queryCount.UniqueResult();
                    scroller.AllRowCount = total == null ? 0 : Convert.ToInt32(total);
                }

                // A null sort string from GetSortQuery adds nothing, because C# string
                // concatenation treats null as empty.
                string sortQuery = GetSortQuery("c", sorts);

                IQuery queryList = session.CreateQuery(queryString + query + sortQuery);
                AddQueryParams(queryList, expressions, goodsList, goodsCriteria);
                int start = scroller.StartPos;
                int rowCount = scroller.RowCount;
                int allRowCount = scroller.AllRowCount;
                // Paging clamp; a RowCount of 0 or less means all rows. Example: AllRowCount 25,
                // RowCount 10 and StartPos 22 give start 15, so the last page is full. Asking for
                // 25 rows out of 8 gives -17, which is lifted to 0.
                if (rowCount <= 0)          //запрошены все записи
                {
                    rowCount = allRowCount;
                }
                if (start > allRowCount - rowCount)        //если last page
                {
                    start = allRowCount - rowCount;
                }
                if (start < 0)
                {
                    start = 0;
                }
                // The corrected start is written back so the caller's scroller shows the page
                // actually returned.
                scroller.StartPos = start;
                queryList.SetFirstResult(start);
                queryList.SetMaxResults(rowCount);
                scroller.RetList = queryList.List<Certificate>();
                return scroller;
            }
            catch (Exception ex1)
            {
                // Every failure, including an AppException raised inside the try block, is wrapped
                // as error_model_list.
                throw new AppException("error_model_list", ex1);
            }
        }

        /// <summary>
        /// Builds an ORDER BY clause on the given alias, or returns null when there are no sort
        /// fields. Each direction is written through its enum name. Example with alias c, Title
        /// ascending then Created: ORDER BY c.Title ASC, c.Created followed by its own direction.
        /// </summary>
        private string GetSortQuery(string alias, ICollection<SortField> sorts)
        {
            if (sorts == null || sorts.Count == 0)
            {
                return null;
            }
            string query = " ORDER BY ";
            foreach (SortField sort in sorts)
            {
                // A comma is added only once something follows the bare prefix, so the first field
                // gets none.
                if (query != " ORDER BY ")
                {
                    query += ",";
                }
                query += " " + alias + "." + sort.FieldName + " " + sort.Orders;
            }
            return query;
        }

        /// <summary>
        /// Binds the named parameters used in the WHERE text of GetListByGoods. It must be called
        /// on each IQuery built from that text, which is why both the count query and the row query
        /// pass through it.
        /// </summary>
        private void AddQueryParams(IQuery query, ICollection<Expression> expressions, IList goodsList, string goodsCriteria)
        {
            foreach (Expression expression in expressions)
            {
                if ((expression.ExpValue != null) && (expression.FieldCondition != Condition.SQLPROJECTION))
                {
                    // Range conditions get suffixed names, so a lower and an upper bound on the
                    // same field, such as IssuedFrom and IssuedTo for Issued, do not collide.
                    if (expression.FieldCondition == Condition.GTE)
                    {
                        query.SetParameter(expression.FieldName + "From", expression.ExpValue);
                    }
                    else if (expression.FieldCondition == Condition.LTE)
                    {
                        query.SetParameter(expression.FieldName + "To", expression.ExpValue);
                    }
                    else
                    {
                        query.SetParameter(expression.FieldName, expression.ExpValue);
                    }
                }
            }

            if (goodsList != null)
            {
                for (int i = 0; i < goodsList.Count; i++)
                {
                    // Each goods entry is cast to string, trimmed, lowercased and wrapped in % for
                    // a contains match, so an element that is not a string makes the cast throw.
                    // Example: " Apples " binds as %apples%.
                    query.SetParameter<string>("Good" + i.ToString(), "%" + ((string)goodsList[i]).Trim().ToLower() + "%");
                }
            }
            if (!string.IsNullOrEmpty(goodsCriteria))
            {
                query.SetParameter<string>("Criteria", "%" + goodsCriteria.Trim().ToLower() + "%");
            }
        }

        /// <summary>
        /// Метод вычисляет RefNr Для данного арма из заданного диапазона
        /// </summary>
        /// <param name="arm">Арм по которому вычисляем</param>
        /// <returns>Следующий по очередности РефНр</returns>
        public string GenerateReferenceNr(Arm arm, int refNrStart, int refNrEnd)
        {
            // Concatenates three parts: the output of GetLastNumOfYear, the arm's Belmevel Idx
            // padded to three digits and the next free serial padded to six. Example: Idx 5 and
            // serial 42 add 005 and 000042 after the year part.
            StringBuilder sb = new StringBuilder();
            sb.Append(JalvaTor.Framework.util.DateUtil.GetLastNumOfYear());
            sb.Append(arm.Belmevel.Idx.ToString("000"));
            // GenerateNextReferenceNr throws ReferenceNrGenerateException when the range is full,
            // and the exception passes out of this method unchanged.
            sb.Append(GenerateNextReferenceNr(arm, refNrStart, refNrEnd).ToString("000000"));
            return sb.ToString();
        }

        /// <summary>
        /// Finds the lowest free serial in refNrStart..refNrEnd among this arm's reference numbers
        /// used in the current calendar year. The serial is the integer read from the fifth
        /// character of ReferenceNo onward, the same position CheckUniqueReferenceNo takes with
        /// Substring(4).
        /// </summary>
        public int GenerateNextReferenceNr(Arm arm, int refNrStart, int refNrEnd)
        {
            IList<int> list = new List<int>();
            try
            {
                ISession session = this.SessionManager.GetSession();
                if (session == null)
                {
                    throw new AppException("error_database_connection");
                }
                // A number counts as used only for a row with status 9, 10, 7, 11 or 12 and
                // createdmodified inside the current year, whose bounds come from DateTime.Now.
                // Results are sorted ascending, which the gap search below depends on.
                IQuery query = session.CreateSQLQuery(
                                @"select cast(substring(referenceno from 5 ) as integer) 
                                from certificate 
                                where arm = :armId and
                                cast(substring(referenceno from 5 )as integer) >= :refNrStart and 
                                cast(substring(referenceno from 5 )as integer) <= :refNrEnd 
                                and status IN (9, 10, 7, 11, 12) and createdmodified >= :yearStart and createdmodified <= :yearEnd 
                                order by cast(substring(referenceno from 5 )as integer) asc")
                                .SetParameter<int>("armId", arm.Id)
                                .SetParameter<int>("refNrStart", refNrStart)
                                .SetParameter<int>("refNrEnd", refNrEnd)
                                .SetParameter<DateTime>("yearStart", JalvaTor.Framework.util.DateUtil.BeginOfYear(DateTime.Now))
                                .SetParameter<DateTime>("yearEnd", JalvaTor.Framework.util.DateUtil.EndOfYear(DateTime.Now));
                list = query.List<int>();
            }
            catch (AppException ex)
            {
                throw ex;
            }
            catch (Exception ex1)
            {
                throw new AppException("error_system", ex1);
            }

            //Если использованных рефНр совсем нет, присваиваем начальное значение
            if (list == null || list.Count == 0)
            {
                return refNrStart;
            }

            //Если следующий свободный -- граничное значение, выбрасываем исключенеи, что свободных нет.
            if (list.Count == 1)
            {
                // With exactly one used value, that value plus one is returned, so a single used 5
                // in the range 1 to 100 gives 6. If that one value is refNrEnd, nothing above it
                // is free.
                if (list[0] == refNrEnd)
                {
                    throw new ReferenceNrGenerateException("error_thereIsNoFreeRefNr");
                }
                else
                {
                    return list[0] + 1;
                }
            }

            //Перебираем все рефНр и проверяем, если разница между ними > 1, берем следующий.
            for (int i = 0; i < list.Count - 1; i++)
            {
                // Sorted order makes the first gap the lowest free value above the smallest used
                // one, and repeated values differ by 0 and are passed over. Example: used 1, 2, 5
                // returns 3; used 1, 2, 3 finds no gap and falls through to the end check.
                if (list[i + 1] - list[i] > 1)
                {
                    return list[i] + 1;
                }
            }

            //Если следующий за последним из использованных выходит за граничное значение, выбросить 
            //исключение. Иначе следующий за последним из использованных
            if ((list[list.Count - 1] + 1) > refNrEnd)
            {
                // Example: in the range 1 to 3 with 1, 2 and 3 used, 3 + 1 = 4 is above 3, so
                // error_thereIsNoFreeRefNr is thrown.
                throw new ReferenceNrGenerateException("error_thereIsNoFreeRefNr");
            }
            else
            {
                return list[list.Count - 1] + 1;
            }
        }

        public override Certificate createModel(Certificate model)
        {
            // Fails with error_database_connection when no session is available, before any field
            // of the model is touched.
            ISession session = this.SessionManager.GetSession();
            if (session == null)
            {
                throw new AppException("error_database_connection");
            }
            // Every new certificate gets the current time as Created and Sync 0, so it counts as
            // not yet synchronized; values the caller set for these two fields are replaced.
            model.Created = DateTime.Now;
            model.Sync = 0;
            return base.createModel(model);
        }

        public Certificate UpdateSyncCertificate(Certificate model)
        {
            // Sets Sync to 1 and calls the base method directly, because this class's
            // updateModelWithoutValidate override would set Sync back to 0 before saving.
            model.Sync = 1;
            return base.updateModelWithoutValidate(model);
        }

        public override Certificate updateModel(Certificate model)
        {
            ISession session = this.SessionManager.GetSession();
            if (session == null)
            {
                throw new AppException("error_database_connection");
            }
            // Any validated update marks the certificate unsynchronized again, so changed
            // certificates show up again in GetListForPost and the unsync queries.
            model.Sync = 0;
            return base.updateModel(model);
        }

        /// <summary>
        /// Метод переводит сертификат в состояние "Выдан", предварительно проверяя его на корректность. Временный метод.
        /// </summary>
        /// <param name="certificate">Сертификат</param>
        /// <param name="expert">Описание эксперта, проставляется в поле expert</param>
        /// <returns>Обновленный Сертификат</returns>
        public Certificate DoIssue(Certificate certificate, string expert)
        {
            // Validation runs before any field changes, so a rejected certificate keeps its
            // status, Created and Expert.
            ValidateBeforeIssue(certificate);
            certificate.Status = (int)CertificateStatus.ISSUED;
            // Issuing resets Created to the moment of issue; the save goes through updateModel,
            // which also sets Sync to 0.
            certificate.Created = System.DateTime.Now;
            certificate.Expert = expert;
            return updateModel(certificate);
        }

        /// <summary>
        /// Метод, проверяющий сертификат перед выдачей
        /// </summary>
        /// <param name="model">Сертификат, проверяемый на корректность</param>
        public void ValidateBeforeIssue(Certificate model)
        {
            // A certificate with Id 0 is checked as new, so any other record with the same
            // reference or blank number fails the uniqueness test; a saved one may match only
            // itself.
            ValidateBeforeSave(model, model.Id == 0);

            // An empty item list is rejected before the per-item checks, so the items must be
            // loaded on the model.
            if (model.Items.Count < 1)
            {
                throw new AppValidateException("Акт не может быть выдан. В акте отсутствуют товары.");
            }
            
            foreach (var item in model.Items)
            {
                // Each item's string indexer is asked for Code, Title and Quantity in that order,
                // and the first non-empty answer stops issuing with the matching message.
                string error = item["Code"];
                if (!string.IsNullOrEmpty(error))
                {
                    throw new AppValidateException("Акт не может быть выдан. В товаре отсутствует код ОК");
                }
                error = item["Title"];
                if (!string.IsNullOrEmpty(error))
                {
                    throw new AppValidateException("Акт не может быть выдан. Неправильно заполнены товары.");
                }
                error = item["Quantity"];
                if (!string.IsNullOrEmpty(error))
                {
                    throw new AppValidateException("Акт не может быть выдан. Неправильно заполнено количество товара.");
                }
            }
        }

        /// <summary>
        /// Метод переводит сертификат в состояние "Аннулирован". Временный метод.
        /// </summary>
        /// <param name="certificate">Сертификат</param>
        /// <param name="expert">Описание эксперта, проставляется в поле modifierexpert</param>
        /// <returns>Обновленный Сертификат</returns>
        public Certificate DoCancel(Certificate certificate, string expert)
        {
            // Cancelling skips validation and changes only the status and ModifierExpert; the save
            // still sets Sync to 0 through the override.
            certificate.Status = (int)CertificateStatus.CANCELED;
            certificate.ModifierExpert = expert;
            return updateModelWithoutValidate(certificate);
        }

        public Certificate DoCorrupt(Certificate certificate, string expert)
        {
            // If this certificate is a duplicate, the original it names by reference number loses
            // its HasDuplicate mark and is saved, and this record's DuplicateFor is cleared.
            // GetDuplicateCertificate can then build a new duplicate of that original. If the
            // original is not found, only the link is cleared.
            if (!string.IsNullOrEmpty(certificate.DuplicateFor))
            {
                Certificate rootCertificate = GetCertificateByRefNo(certificate.DuplicateFor);
                if (rootCertificate != null)
                {
                    rootCertificate.HasDuplicate = null;
                    rootCertificate = updateModelWithoutValidate(rootCertificate);
                }
                certificate.DuplicateFor = null;
            }
            certificate.Status = (int)CertificateStatus.CORRUPTED;
            certificate.ModifierExpert = expert;
            // Corrupted certificates also lose ContractSigned. CheckUniqueReferenceNo ignores
            // CORRUPTED records, so their reference number can be used again.
            certificate.ContractSigned = null;
            
            return updateModelWithoutValidate(certificate);
        }

        public Certificate GetDuplicateCertificate(int id)
        {
            // Builds an unsaved duplicate of the stored certificate with the given id, or returns
            // null when none exists; saving is left to CreateDuplicateCertificate.
            Certificate originalCertificate = findModelById(id);
            if (originalCertificate == null)
            {
                return null;
            }

            // An original whose HasDuplicate is already set cannot get a second duplicate.
            if (!string.IsNullOrEmpty(originalCertificate.HasDuplicate))
            {
                throw new AppException(string.Format("error_certificate_already_have_duplicate", originalCertificate.HasDuplicate));
            }

            // The clone points back to the original's ReferenceNo through DuplicateFor, the link
            // CreateDuplicateCertificate needs later. Created is set to the start of today here,
            // but createModel replaces it with the current time on save.
            Certificate duplicateCertificate = originalCertificate.Clone();
            duplicateCertificate.Created = DateUtil.BeginOfDay(System.DateTime.Now);
            duplicateCertificate.DuplicateFor = originalCertificate.ReferenceNo;
            duplicateCertificate.Status = (int)CertificateStatus.DUPLICATED;
            duplicateCertificate.Issued = DateTime.Now;
            // The conclusion is the resource string label_certificate_supportinfo_duplicate,
            // formatted with the original's trimmed reference number as {0} and PreparedCert as
            // {1}, followed by a space and the original conclusion. ReferenceNo must not be null
            // here, or Trim throws.
            duplicateCertificate.Conclusion = string.Format(GlobalContextService.GetGlobalResourseManager()
                    .GetString("label_certificate_supportinfo_duplicate"),
                    originalCertificate.ReferenceNo.Trim(),
                    originalCertificate.PreparedCert) + " " + originalCertificate.Conclusion;
            return duplicateCertificate;
        }

        public Certificate GetCertificateByRefNo(string refNo)
        {
            // Searches all arms by exact reference number and returns the first match or null;
            // CORRUPTED records are not excluded here.
            ICollection<Expression> expressions = new List<Expression>() 
            {
                new Expression(Condition.EQ, "ReferenceNo", false, false, null, refNo)
            };

            IList<Certificate> certificates = getList(null, expressions, null).RetList;
            if (certificates != null && certificates.Count > 0)
            {
                return certificates[0];
            }
            return null;
        }

        public Certificate CreateDuplicateCertificate(Certificate certificate)
        {
            // Saves a duplicate built by GetDuplicateCertificate. DuplicateFor must be set and
            // must name an existing certificate, or an AppException is thrown before anything is
            // written.
            if (string.IsNullOrEmpty(certificate.DuplicateFor))
            {
                throw new AppException("error_certificate_duplicatefor_isempty");
            }

            Certificate originalCertificate = GetCertificateByRefNo(certificate.DuplicateFor);
            if (originalCertificate == null)
            {
                throw new AppException("error_certificate_duplicatefor_notfound");
            }
            
            // Order matters. The new record is created first, so it has its Id before
            // FillSearchCertificate writes search rows keyed by that Id. The original then records
            // the duplicate's ReferenceNo in HasDuplicate and is saved with Sync 0.
            certificate = createModel(certificate);
            originalCertificate.HasDuplicate = certificate.ReferenceNo;
            updateModelWithoutValidate(originalCertificate);

            FillSearchCertificate(new List<Certificate>(){certificate});

            return certificate;
        }

        public void DeleteCertificate(Certificate certificate)
        {
            Certificate rootCertificate = null;
            // Before erasing, a duplicate's original has its HasDuplicate cleared and is saved
            // through updateModel, which validates it and sets its Sync to 0.
            if (!string.IsNullOrEmpty(certificate.DuplicateFor))
            {
                rootCertificate = GetCertificateByRefNo(certificate.DuplicateFor);
                if (rootCertificate != null)
                {
                    rootCertificate.HasDuplicate = null;
                    rootCertificate = updateModel(rootCertificate);
                }
            }
            eraseModel(certificate);

        }

        /// <summary>
        /// Валидация при сохранении. Проверка обязательности и корректности полей.
        /// </summary>
        /// <param name="model">Проверяемый сертификат</param>
        /// <param name="isNew">Признак нового сертификата</param>
        /// <returns>Проверенный сертификат</returns>
        public Certificate ValidateBeforeSave(Certificate model, bool isNew)
        {
            // The checks run in a fixed order, and the first failure throws an
            // AppValidateException with that field's message key; on success the same model object
            // is returned.
            if (string.IsNullOrEmpty(model.BlankNo))
            {
                throw new AppValidateException("error_certificate_validate_blankNo_isEmpty");
            }
            if (string.IsNullOrEmpty(model.ReferenceNo))
            {
                throw new AppValidateException("error_certificate_validate_referenceNo_isEmpty");
            }
            if (string.IsNullOrEmpty(model.Sender))
            {
                throw new AppValidateException("error_certificate_validate_senderExporter");
            }
            if (string.IsNullOrEmpty(model.Customer))
            {
                throw new AppValidateException("error_certificate_validate_recipientImporter");
            }
            // Rejects an Issued date that DateLessThen2Month reports as Earlier.
            if (DateUtilImpl.DateLessThen2Month(model.Issued) == DateUtilImpl.DateComparisonResult.Earlier)
            {
                throw new AppValidateException("error_certificate_validate_createdDateLess2Month");
            }
            // Reads model.Arm.Belmevel.Idx, so Arm and Belmevel must be loaded.
            if (!CheckUniqueReferenceNo(model.ReferenceNo, model.Arm.Belmevel.Idx.ToString("000"), isNew))
            {
                throw new AppValidateException("error_certificate_validate_referenceNo_exsist");
            }
            if (!CheckUniqueBlankNo(model.BlankNo, isNew))
            {
                throw new AppValidateException("error_certificate_validate_blankNo_exsist");
            }
            if (string.IsNullOrEmpty(model.Conclusion))
            {
                throw new AppValidateException("error_certificate_validate_conclusion");
            }
            return model;
        }

        /// <summary>
        /// Метод, проверяет уникальность номера сертификата
        /// </summary>
        /// <param name="referenceNo">Проверяемый номер сертификата</param>
        /// <param name="belmevelNr">Номер Органа сертификации</param>
        /// <param name="isNew">Признак нового сертификата</param>
        public bool CheckUniqueReferenceNo(string referenceNo, string belmevelNr, bool isNew)
        {
            // Rebuilds the number with the current year's digits and the given Belmevel prefix,
            // keeping the caller's serial from the fifth character on. Year and prefix in the
            // passed value are therefore ignored. referenceNo must be at least four characters
            // long, or Substring throws.
            StringBuilder sb = new StringBuilder();
            sb.Append(JalvaTor.Framework.util.DateUtil.GetLastNumOfYear());
            sb.Append(belmevelNr);
            sb.Append(referenceNo.Substring(4).Trim());

            ICollection<Expression> expressions = new List<Expression>() 
            {
                new Expression(Condition.LIKE, "ReferenceNo", false, false, null, sb.ToString()),
                new Expression(Condition.NEQ, "Status", false, false, null, (int)CertificateStatus.CORRUPTED)
            };

            IList<Certificate> certificates = getList(null, expressions, null).RetList;
            // Any match blocks a new certificate. An existing certificate is expected to find
            // itself once, so only two or more matches block it. Example: editing a saved
            // certificate whose rebuilt number matches one non-corrupted record passes.
            if (certificates != null && certificates.Count > 0 )
            {
                if (isNew)
                {
                    return false;
                }
            }
            if (!isNew && certificates != null && certificates.Count > 1)
            {
                return false;
            }

            return true;
        }

        public bool CheckUniqueBlankNo(string blankNo, bool isNew)
        {
            // Blank numbers are checked across all arms, with no arm filter, under the same count
            // rule as CheckUniqueReferenceNo: no match allowed for a new record, at most one for
            // an existing one.
            ICollection<Expression> expressions = new List<Expression>() 
            {
                new Expression(Condition.EQ, "BlankNo", false, true, null, blankNo)
            };

            IList<Certificate> certificates = getList(null, expressions, null).RetList;
            if (certificates != null && certificates.Count > 0)
            {
                if (isNew)
                {
                    return false;
                }
            }
            if (!isNew && certificates != null && certificates.Count > 1)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds a candidate blank number from the arm id, the current time in seconds and a
        /// number from 0 to 98. It encodes this in base 33 and pads it on the left with zeros to at
        /// least ten characters, and it calls itself again until CheckUniqueBlankNo finds no record
        /// with that number.
        /// </summary>
        public string GenerateBlankNr(Arm arm)
        {
            // armId is read through the arm's ArmIcod.IcodInfo; ToString followed by int.Parse
            // requires it to print as an integer.
            int armId = int.Parse( arm.ArmIcod.IcodInfo.armId.ToString());
            long tTime = JalvaTor.Framework.util.DateUtil.currentTimeSeconds();
            Random rnd = new Random(armId);
            int randNr = rnd.Next(99);
            long tempLong;
            // The arm id is padded to at least four digits before the seconds value and the drawn
            // number are appended. Example: arm id 7, seconds value S and drawn 42 give 0007, then
            // S, then 42, parsed as one long.
            long.TryParse(armId.ToString("0000") + tTime + randNr, out tempLong);
            var blankNrTemp = NumberConverter.toBase33(tempLong).PadLeft(10, '0');
            if (!CheckUniqueBlankNo(blankNrTemp, true))
	        {
                return GenerateBlankNr(arm);
	        }
            return blankNrTemp;
        }

        public IList<Certificate> GetRelatedCertificates(Certificate certificate)
        {
            try
            {
                NHibernateSessionManager sessionManager = NHibernateSessionManager.Instance;
                ISession session = sessionManager.GetSession();
                // A single HQL query uses one parameter three times. It returns the certificate
                // itself plus any record that names it in HasDuplicate or DuplicateFor, across all
                // arms.
                IQuery query = session.CreateQuery("FROM Certificate AS certificate WHERE certificate.ReferenceNo = :refNr OR  \r\n                    certificate.HasDuplicate = :refNr OR certificate.DuplicateFor = :refNr").SetParameter<string>("refNr", certificate.ReferenceNo);
                        
                return query.List<Certificate>();
            }
            catch (AppException ex)
            {
                throw ex;
            }
        }

        public int GetCountCertificatesByStatus(Arm arm, CertificateStatus status)
        {
            ICollection<Expression> expressions = new List<Expression>()
            {
                new Expression(Condition.EQ, "Arm", false, false, null, arm),
                new Expression(Condition.EQ, "Status", false, false, null, (int)status)
            };
            // Loads the matching certificates and counts them in memory; an empty or null list
            // gives 0.
            IList<Certificate> certificates = getList(null, expressions, null).RetList;
            if (certificates != null && certificates.Count > 0)
            {
                return (certificates.Count);
            }
            return 0;
        }

        public Certificate GetCertificateByBlankNr(Arm arm, string blankNr)
        {
            // Exact lookup by arm and blank number that returns the first match or null.
            ICollection<Expression> expressions = new List<Expression>() 
            {
                new Expression(Condition.EQ, "Arm", false, false, null, arm),
                new Expression(Condition.EQ, "BlankNo", false, false, null, blankNr)
            };
            IList<Certificate> certificates = getList(null, expressions, null).RetList;
            if (certificates != null && certificates.Count > 0)
            {
                return certificates[0];
            }
            return null;
        }

        /// <summary>
        /// Counts an arm's ISSUED and DUPLICATED certificates per status, optionally filtered by
        /// sender text and an Issued date range. The rows are wrapped with report header data in a
        /// CertificateStat.
        /// </summary>
        public CertificateStat GetCertificateStat(IDictionary<string, Expression> expressions)
        {

            var session = NHibernateSessionManager.Instance.GetSession();

            var criteria = session.CreateCriteria<Certificate>("c");

            // ARM
            Arm arm = expressions["Arm"].ExpValue as Arm;
            // The keys Arm, CertificateItem.Title, SenderList, IssuedFrom and IssuedTo are read on
            // every call, and SenderListOr only when senders are given. Arm must hold an Arm,
            // since its ArmIcod and Idx fill the report header.
            criteria.Add(Restrictions.Eq("Arm", arm));

            // по товару
            IList<string> lstGoods = expressions["CertificateItem.Title"].ExpValue as IList<string>;

            // по экспортёру
            IList<string> lstSenders = expressions["SenderList"].ExpValue as IList<string>;
            // Each sender becomes a case-insensitive contains match on Sender, joined by OR when
            // SenderListOr is true; otherwise all must match. The goods list read above is only
            // copied into the report and does not filter the counted rows.
            if (lstSenders!=null && lstSenders.Count>0)
            {
                if (expressions["SenderListOr"] != null && expressions["SenderListOr"].ExpValue != null && ((bool)expressions["SenderListOr"].ExpValue))
                {
                    Disjunction orCriteria = Restrictions.Disjunction();
                    foreach (string sender in lstSenders)
                    {
                        orCriteria.Add(Restrictions.InsensitiveLike("Sender", "%" + sender + "%"));
                    }
                    criteria.Add(orCriteria);
                    
                }
                else
                {
                    Conjunction andCriteria = Restrictions.Conjunction();
                    foreach (string sender in lstSenders)
                    {
                        andCriteria.Add(Restrictions.InsensitiveLike("Sender", "%" + sender + "%"));
                    }
                    criteria.Add(andCriteria);
                    
                }
            }

            // Работа со статусами

            DateTime dateFrom = default(DateTime);
            // A bound is added only for a non-null value. The DateTime kept for the header stays
            // default(DateTime) when the value is absent or not a DateTime, and that default is
            // still printed with ToShortDateString.
            if (expressions["IssuedFrom"] != null && expressions["IssuedFrom"].ExpValue != null)
            {
                dateFrom = expressions["IssuedFrom"].ExpValue is DateTime ? (DateTime)expressions["IssuedFrom"].ExpValue : default(DateTime);
                criteria.Add(Restrictions.Ge("Issued", expressions["IssuedFrom"].ExpValue));
            }

            DateTime dateTo = default(DateTime);
            if (expressions["IssuedTo"] != null && expressions["IssuedTo"].ExpValue != null)
            {
                dateTo = expressions["IssuedTo"].ExpValue is DateTime ? (DateTime)expressions["IssuedTo"].ExpValue : default(DateTime);
                criteria.Add(Restrictions.Le("Issued", expressions["IssuedTo"].ExpValue));
            }

            // Only ISSUED and DUPLICATED statuses are counted, grouped by Status with a count of
            // Id, so each result row is an object array holding the status value and its count.
            var statuses = new[] { (int)CertificateStatus.ISSUED, (int)CertificateStatus.DUPLICATED };
            criteria.Add(Restrictions.In("Status", statuses));

            criteria.SetProjection(Projections.ProjectionList()
                .Add(Projections.GroupProperty("Status"))
                .Add(Projections.Count("Id"))
                );
            IList statList = criteria.List();
            CertificateStat stat = new CertificateStat
            {
                BelmevelInfo = arm.ArmIcod.IcodInfo.belmevelName,
                Arm = arm.Idx.ToString(),
                DateFrom = dateFrom.ToShortDateString(),
                DateTo = dateTo.ToShortDateString(),
                LstExporters = lstSenders,
                LstGoods = lstGoods,
                StatList = statList
            };
            int iCount = 0;
            IGlobalResourceManager resMan = GlobalContextService.GetGlobalResourseManager();

            // The rows are rewritten in place: each status value becomes its uppercased resource
            // description, and the counts are summed. Example: rows ISSUED 5 and DUPLICATED 2 give
            // a total of 7.
            foreach (object[] row in stat.StatList)
            {
                row[0] = resMan.GetString(ExtentionCertificateStatus.GetDescription(ExtentionCertificateStatus.GetStatusByValue((int)row[0]))).ToUpper();
                iCount += int.Parse(row[1].ToString());
            }
            
            // The total row is appended last, with the label ВСЕГО in the first column where the
            // status names sit.
            stat.StatList.Add(new object[] { "ВСЕГО", iCount });
            return stat;


        }

        public IList<object[]> GetCertificatesStatusCount(Arm arm)
        {
            // Native SQL count per status over all of the arm's certificates, each row holding the
            // status and the count cast to integer; unlike GetCertificateStat, no status or date
            // filter applies.
            IQuery query = SessionManager.GetSession().CreateSQLQuery("select c.status, cast(count(c.id) as integer) from certificate c where c.arm=:armId group by c.status");
            return query.SetParameter<int>("armId", arm.Id).List<object[]>();
        }

        public bool IsExistsUnsync(Arm arm)
        {
            // Returns true only when the count query yields a value greater than zero; a null
            // result counts as false.
            var unsyncCount = SessionManager.GetSession().CreateSQLQuery("select cast(count(*) as integer) from certificate as c where c.sync=0 and c.arm = ? and c.status <> 12").SetParameter<int>(0, arm.Id).UniqueResult<int?>();
            return unsyncCount.GetValueOrDefault() > 0 && unsyncCount.HasValue;
        }
        
        public int? GetUnsyncCount(Arm arm)
        {
            // Runs the same count as IsExistsUnsync and returns it as it is, so the caller sees
            // null if the query yields none.
            return SessionManager.GetSession().CreateSQLQuery("select cast(count(*) as integer) from certificate as c where c.sync=0 and c.arm = ? and c.status <> 12").SetParameter<int>(0, arm.Id).UniqueResult<int?>();
        }

        public StringBuilder GetUnsyncCertificatesToString(Arm arm)
        {
            var returnStr = new StringBuilder();
            returnStr.AppendLine("Список не синхронизированных актов:");
            
            // Lists the reference number and status of each unsynchronized certificate of the arm,
            // leaving out status 12 as the other unsync queries do.
            IList<object[]> unsyncCertList = SessionManager.GetSession().CreateSQLQuery("select c.referenceno, c.status from certificate as c where c.sync=0 and c.arm = ? and c.status <> 12").SetParameter<int>(0, arm.Id).List<object[]>();
            int idx = 0;
            var globalRes = GlobalContextService.GetGlobalResourseManager();
            foreach (var row in unsyncCertList)
            {
                // Each line is numbered from 1, then gives the reference number and the status
                // description read from resources, separated by three spaces and ended by a
                // newline.
                returnStr.AppendFormat(" {0}   {1}   {2}", ++idx, row[0], globalRes.GetString(ExtentionCertificateStatus.GetDescription((int)row[1]))).Append(Environment.NewLine);
            }
            return returnStr;
        }

        public IList<Certificate> GetUnsyncCertificates(Arm arm)
        {
            // HQL form of the unsync filter that returns whole entities: the arm's certificates
            // with Sync 0 and a status other than 12.
            return SessionManager.GetSession().CreateQuery(@"from Certificate c where c.Arm=:arm and c.Sync=0 and c.Status <> 12").SetParameter("arm", arm).List<Certificate>();
        }

        public override Certificate updateModelWithoutValidate(Certificate model)
        {
            // Unvalidated saves also mark the certificate unsynchronized; UpdateSyncCertificate
            // avoids this by calling the base method directly.
            model.Sync = 0;

            return base.updateModelWithoutValidate(model);
        }

        public Scroller<Certificate> GetListForSearch(Scroller<Certificate> scroller, IDictionary<string, Expression> expressions, ICollection<SortField> sorts)
        {
            var session = NHibernateSessionManager.Instance.GetSession();
            
            // The count and the page come from two separate executable criteria built from the
            // same expressions. After the count projection is set, the first criteria would return
            // counts rather than certificates.
            var detachedCriteria = GetCriteriaForSearch(expressions);

            ICriteria criteria = detachedCriteria.GetExecutableCriteria(session);

            // Количество удовлетворяющих критерию записей
            int totalCount = criteria.SetProjection(Projections.Count(Projections.Id())).UniqueResult<int>();
            // The count query always runs, but AllRowCount is overwritten only when the scroller
            // asks for it. The clamp below then uses the scroller's value, as in GetListByGoods.
            if (scroller.GetAllRowCount) //scroller просит все записи?
            {
                scroller.AllRowCount = totalCount;
            }
            int start = scroller.StartPos;
            int rowCount = scroller.RowCount;
            int allRowCount = scroller.AllRowCount;
            if (rowCount <= 0)          //запрошены все записи
            {
                rowCount = allRowCount;
            }
            if (start > allRowCount - rowCount)        //если last page
            {
                start = allRowCount - rowCount;
            }
            if (start < 0)
            {
                start = 0;
            }
            scroller.StartPos = start;


            criteria = GetCriteriaForSearch(expressions).GetExecutableCriteria(session);

            // sorts must not be null, since it is enumerated directly; each field is sorted
            // ascending for ASC and descending otherwise.
            foreach (var sortField in sorts)
            {
                criteria.AddOrder(sortField.Orders == SortField.Order.ASC ? Order.Asc(sortField.FieldName) : Order.Desc(sortField.FieldName));
            }
            criteria.SetFirstResult(start);
            criteria.SetMaxResults(rowCount);
            scroller.RetList = criteria.List<Certificate>();
            return scroller;
        }

        private DetachedCriteria GetCriteriaForSearch(IDictionary<string, Expression> expressions)
        {
            // Turns named search entries into criteria on Certificate alias c. Arm is always
            // applied, and every other entry adds a condition only when both the entry and its
            // value are non-null; all conditions are joined with AND.
            var detachedCriteria = DetachedCriteria.For<Certificate>("c");


            // Arm has no null check, so its entry must be present in the dictionary.
            detachedCriteria.Add(Restrictions.Eq("Arm", expressions["Arm"].ExpValue));

            // Goods filter: a subquery selects the Certificate of each CertificateItem whose Title
            // matches, and c.Id must be among them. Titles are case-insensitive contains matches,
            // joined by OR when CertificateItem.Title.Or is true and by AND otherwise, so with AND
            // a single item's title has to contain every word.
            if (expressions["CertificateItem.Title"] != null && expressions["CertificateItem.Title"].ExpValue != null)
            {
                var goodTitleList = expressions["CertificateItem.Title"].ExpValue as IList<string>;
                var subCriteria = DetachedCriteria.For<CertificateItem>();


                if (expressions["CertificateItem.Title.Or"] != null && expressions["CertificateItem.Title.Or"].ExpValue != null && ((bool)expressions["CertificateItem.Title.Or"].ExpValue))
                {
                    Disjunction orCriteria = Restrictions.Disjunction();
                    foreach (var goodTitle in goodTitleList)
                    {
                        orCriteria.Add(Restrictions.InsensitiveLike("Title", "%" + goodTitle + "%"));
                    }
                    subCriteria.Add(orCriteria);
                }
                else
                {
                    Conjunction andCriteria = Restrictions.Conjunction();
                    foreach (var goodTitle in goodTitleList)
                    {
                        andCriteria.Add(Restrictions.InsensitiveLike("Title", "%" + goodTitle + "%"));
                    }
                    subCriteria.Add(andCriteria);
                }

                subCriteria.SetProjection(
                     Projections.ProjectionList().Add(Projections.Property("Certificate")));

                detachedCriteria.Add(
                    Property.ForName("Id").In(subCriteria));
            }
            

            // The producer filter is built the same way over Producer titles with its own Or
            // switch; when both the goods and producer filters are set, both subqueries must
            // match.
            if (expressions["Producer.Title"] != null && expressions["Producer.Title"].ExpValue != null)
            {
                var producerTitleList = expressions["Producer.Title"].ExpValue as IList<string>;
                var subCriteria = DetachedCriteria.For<Producer>();


                if (expressions["Producer.Title.Or"] != null && expressions["Producer.Title.Or"].ExpValue != null && ((bool)expressions["Producer.Title.Or"].ExpValue))
                {
                    Disjunction orCriteria = Restrictions.Disjunction();
                    foreach (var goodTitle in producerTitleList)
                    {
                        orCriteria.Add(Restrictions.InsensitiveLike("Title", "%" + goodTitle + "%"));
                    }
                    subCriteria.Add(orCriteria);
                    
                    
                }
                else
                {
                    Conjunction andCriteria = Restrictions.Conjunction();
                    foreach (var goodTitle in producerTitleList)
                    {
                        andCriteria.Add(Restrictions.InsensitiveLike("Title", "%" + goodTitle + "%"));
                    }
                    subCriteria.Add(andCriteria);
                    
                }

                subCriteria.SetProjection(
                     Projections.ProjectionList().Add(Projections.Property("Certificate")));

                detachedCriteria.Add(
                    Property.ForName("Id").In(subCriteria));
            }
            

            if (expressions["ReferenceNo"] != null && expressions["ReferenceNo"].ExpValue != null)
            {
                // ReferenceNo uses Like with the value as given, so any wildcards have to come
                // from the caller; without them it acts as an exact match.
                detachedCriteria.Add(Restrictions.Like("ReferenceNo", expressions["ReferenceNo"].ExpValue));
            }


            if (expressions["IssuedFrom"] != null && expressions["IssuedFrom"].ExpValue != null)
            {
                detachedCriteria.Add(Restrictions.Ge("Issued", expressions["IssuedFrom"].ExpValue));
            }

            if (expressions["IssuedTo"] != null && expressions["IssuedTo"].ExpValue != null)
            {
                detachedCriteria.Add(Restrictions.Le("Issued", expressions["IssuedTo"].ExpValue));
            }

            if (expressions["Expert"] != null && expressions["Expert"].ExpValue != null)
            {
                // Expert, Sender and Customer are wrapped in % on both sides for a
                // case-insensitive contains match.
                detachedCriteria.Add(Restrictions.InsensitiveLike("Expert", "%" + expressions["Expert"].ExpValue + "%"));
            }

            if (expressions["Status"] != null && expressions["Status"].ExpValue != null)
            {
                // Status is an exact match on the stored value.
                detachedCriteria.Add(Restrictions.Eq("Status", expressions["Status"].ExpValue));
            }

            if (expressions["Sender"] != null && expressions["Sender"].ExpValue != null)
            {
                detachedCriteria.Add(Restrictions.InsensitiveLike("Sender", "%" + expressions["Sender"].ExpValue + "%"));
            }

            if (expressions["Customer"] != null && expressions["Customer"].ExpValue != null)
            {
                detachedCriteria.Add(Restrictions.InsensitiveLike("Customer", "%" + expressions["Customer"].ExpValue + "%"));
            }

            if (expressions["ContractExist"] != null && expressions["ContractExist"].ExpValue != null)
            {
                // ContractExist expects a boxed int. 0 selects certificates without ContractSigned
                // and any other number those with it; another boxed type makes the cast throw.
                if ((int)expressions["ContractExist"].ExpValue == 0)
                {
                    detachedCriteria.Add(Restrictions.IsNull("ContractSigned"));
                }
                else
                {
                    detachedCriteria.Add(Restrictions.IsNotNull("ContractSigned"));
                }
            }

            return detachedCriteria;
        }

        public Certificate GetCertificateByReferenceNr(Arm arm, string refNr)
        {
            // Exact lookup by arm and reference number that returns the first match or null.
            ICollection<Expression> expressions = new List<Expression>() 
            {
                new Expression(Condition.EQ, "Arm", false, false, null, arm),
                new Expression(Condition.EQ, "ReferenceNo", false, false, null, refNr)
            };

            IList<Certificate> certificates = getList(null, expressions, null).RetList;
            if (certificates != null && certificates.Count > 0)
            {
                return certificates[0];
            }
            return null;
        }

        public void FillSearchCertificate(IList<Certificate> certificates)
        {
            // Rebuilds the producer and product search rows for each given certificate inside one
            // transaction on the manager's session. All changes are flushed and committed
            // together, and a failure rolls back the whole batch.
            ISession session = SessionManager.GetSession();
            ITransaction tran = session.BeginTransaction();
            try
            {
                foreach (var certificate in certificates)
                {
                    AddSearchInfoInTransaction(session, certificate);
                }
                // The flush before the commit sends every pending create, update and erase from
                // AddSearchInfoInTransaction to the database.
                session.Flush();
                tran.Commit();
            }
            catch (AppException ex)
            {
                SessionManager.RollbackTransaction();
                throw ex;
            }
            catch (Exception ex)
            {
                SessionManager.RollbackTransaction();
                // Errors other than AppException are wrapped as
                // error_background_searchcertificate_fill after the rollback; an AppException is
                // rethrown as it is.
                throw new AppException("error_background_searchcertificate_fill", ex);
            }
            finally
            {
                // The manager's session is closed on success and on failure alike.
                SessionManager.CloseSession();
            }
        }

        private void AddSearchInfoInTransaction(ISession session, Certificate model)
        {
            // Producer titles and Wmi codes are each joined with single spaces and trimmed.
            // Example: titles A and B give "A B"; with no producers both strings are empty.
            var producerTitle = model.Producers.Aggregate(string.Empty, (current, item) => current + " " + item.Title).Trim();
            var producerCode = model.Producers.Aggregate(string.Empty, (current, item) => current + " " + item.Wmi).Trim();

            IProducerSearchManager producerSearchManager = new ProducerSearchManager();
            // The search rows share the certificate's Id, so the certificate must already be
            // saved.
            ProducerSearch producerSearch = producerSearchManager.FindModelByIdInSession(session, model.Id);

            // Three cases keep one row per certificate. An existing row with no text left is
            // erased, an existing row with any text is updated, and a missing row is created only
            // when there is text; no row and no text does nothing.
            if (producerSearch != null && string.IsNullOrEmpty(producerTitle) && string.IsNullOrEmpty(producerCode))
            {
                producerSearchManager.eraseModelInTransactionQuiet(session, producerSearch);
            }
            else
                if (producerSearch != null && (!string.IsNullOrEmpty(producerTitle) || !string.IsNullOrEmpty(producerCode)))
                {
                    producerSearch.Title = producerTitle;
                    producerSearch.Code = producerCode;
                    producerSearchManager.updateModelInTransaction(session, producerSearch);
                }
                else
                    if (producerSearch == null && (!string.IsNullOrEmpty(producerTitle) || !string.IsNullOrEmpty(producerCode)))
                    {
                        producerSearch = new ProducerSearch(model.Id, producerTitle, producerCode);
                        producerSearchManager.createModelInTransactionQuiet(session, producerSearch);

                    }

            // Item titles and codes are joined the same way and drive the product search row
            // through the same three cases.
            var goodstitle = model.Items.Aggregate(string.Empty, (current, item) => current + " " + item.Title).Trim();
            var goodsCode = model.Items.Aggregate(string.Empty, (current, item) => current + " " + item.Code).Trim();

            IProductSearchManager productSearchManager = new ProductSearchManager();
            ProductSearch productSearch = productSearchManager.FindModelByIdInSession(session, model.Id);

            if (productSearch != null && string.IsNullOrEmpty(goodstitle) && string.IsNullOrEmpty(goodsCode))
            {
                productSearchManager.eraseModelInTransactionQuiet(session, productSearch);
            }
            else
                if (productSearch != null && (!string.IsNullOrEmpty(goodstitle) || !string.IsNullOrEmpty(goodsCode)))
                {
                    productSearch.Title = goodstitle;
                    productSearch.Code = goodsCode;
                    productSearchManager.updateModelInTransaction(session, productSearch);

                }
                else
                    if (productSearch == null && (!string.IsNullOrEmpty(goodstitle) || !string.IsNullOrEmpty(goodsCode)))
                    {
                        productSearch = new ProductSearch(model.Id, goodstitle, goodsCode);

                        productSearchManager.createModelInTransactionQuiet(session, productSearch);
                    }
        }

        
        #endregion

        /// <summary>
        /// Ленивый класс для создания экземпляра синглетона.
        /// </summary>
        private class Nested
        {
            /// <summary>
            /// Содержит единственный экземпляр синглетона.
            /// </summary>
            internal static readonly CertificateManager CertificateManager = new CertificateManager();
        }


        public long GetAllCertificateCount(Arm arm)
        {
            // HQL count of all the arm's certificates, regardless of status or Sync, read as a
            // long.
            return SessionManager.GetSession().CreateQuery("select count(c.id) from Certificate c where c.Arm=:arm").SetParameter<Arm>("arm", arm).UniqueResult<long>();
        }

        public Certificate GetCertificateForChanges(Arm arm, string blankNr, string refNr, int status)
        {
            // Returns the first certificate that matches arm, blank number, reference number and
            // status all at once, or null.
            ICollection<Expression> expressions = new List<Expression>()                 
            { 
                new Expression(Condition.EQ, "Arm", false, false, null, arm),
                new Expression(Condition.EQ, "BlankNo", false, false, null, blankNr),
                new Expression(Condition.EQ, "ReferenceNo", false, false, null, refNr),
                new Expression(Condition.EQ, "Status", false, false, null, status)
            };

            IList<Certificate> certificates = getList(null, expressions, null).RetList;
            if (certificates != null && certificates.Count > 0)
            {
                return certificates[0];
            }
            return null;
        }

        public void FixFieldInDb()
        {
            // Widens the CUSTOMER column of the CERTIFICATE table to VARCHAR(6900) inside a
            // transaction. Any exception is rolled back and not rethrown, so the caller gets no
            // exception either way, and the session is closed afterwards if it is still open.
            ISession session = this.SessionManager.GetSession();
            try
            {
                SessionManager.BeginTransaction();
                session.CreateSQLQuery(
                                @"ALTER TABLE CERTIFICATE ALTER CUSTOMER TYPE VARCHAR(6900);")
                                .ExecuteUpdate();
                SessionManager.GetSession().Flush();
                SessionManager.CommitTransaction();
            }
            catch (AppException)
            {
                SessionManager.RollbackTransaction();
            }
            catch (Exception)
            {
                SessionManager.RollbackTransaction();
            }
            finally
            {
                if (session.IsOpen)
                {
                    session.Close();
                }
            }
        }

        public IList<Certificate> GetListForExcel(IDictionary<string, Expression> expressions, IList<SortField> sortFields)
        {
            var session = NHibernateSessionManager.Instance.GetSession();

            // Uses the same criteria as GetListForSearch with the given order but no paging, so
            // every matching certificate is loaded; sortFields must not be null.
            var detachedCriteria = GetCriteriaForSearch(expressions);

            ICriteria criteria = detachedCriteria.GetExecutableCriteria(session);

            foreach (var sortField in sortFields)
            {
                criteria.AddOrder(sortField.Orders == SortField.Order.ASC ? Order.Asc(sortField.FieldName) : Order.Desc(sortField.FieldName));
            }


            return criteria.List<Certificate>();
        }

        public long GetAllCount()
        {
            try
            {
                ISession session = this.SessionManager.GetSession();
                // Counts every certificate in the table. The HQL count result is returned when it
                // is an Int64, and any other result type falls through to 0.
                IQuery query = session.CreateQuery("SELECT COUNT(c.Id) FROM Certificate c");
                object retVal = query.UniqueResult();
                if (retVal is Int64)
                {
                    return (long)retVal;
                }
                session.Close();
            }
            catch (AppException ex)
            {
                throw ex;
            }
            catch (Exception ex1)
            {
                throw new AppException("system_error", ex1);
            }
            return 0;


        }
    }
}
