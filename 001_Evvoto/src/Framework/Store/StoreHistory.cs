/*
 * Keeps an in-memory record of purchases as they move from started to completed to finished, and
 * appends each step to an XML activity log in the app's persistent data folder. A start is keyed
 * by product id and developer payload. Completing must match an earlier start on both values,
 * while finishing matches an earlier completion by product id alone. The same PurchaseInfo
 * instance is shared by the lists, which lets UnfinishedPurchases compare entries by reference.
 * Every log entry rewrites the whole XML file, and logging needs Clock injected first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using UnityEngine;

namespace Evvoto.Framework.Store {

    /// <summary>
    /// One purchase attempt, identified by product id plus developer payload, with the date it was
    /// started. It does not override Equals, so list lookups by Contains compare references.
    /// </summary>
    internal class PurchaseInfo {

        public PurchaseInfo(string pId, string payload, DateTime dt) {
            ProductId = pId;
            Payload = payload;
            DateTime = dt;
        }

        [SerializedBasicType]
        public string ProductId { get; set; }

        [SerializedBasicType]
        public string Payload { get; set; }

        [SerializedBasicType]
        public DateTime DateTime { get; set; }

    }


    public class StoreHistory : IStoreHistory {

        public StoreHistory() {
            StartedPurchases = new List<PurchaseInfo>();
            CompletedPurchases = new List<PurchaseInfo>();
            FinishedPurchases = new List<PurchaseInfo>();
        }

        /// <summary>
        /// Full path of the XML log inside Unity's persistent data folder, built again on each
        /// read.
        /// </summary>
        private string LogFilePath { get { return Path.Combine(UnityEngine.Application.persistentDataPath, "StoreHistory.xml"); } }

        /// <summary>
        /// Supplies the log-date timestamps; CreateLogEntry asserts it is set before any entry is
        /// written.
        /// </summary>
        [Inject]
        public IGameClock Clock { get; set; }


        #region IStoreHistory implementation

        [SerializedAssociationList]
        private List<PurchaseInfo> StartedPurchases { get; set; }

        [SerializedAssociationList]
        private List<PurchaseInfo> CompletedPurchases { get; set; }

        [SerializedAssociationList]
        private List<PurchaseInfo> FinishedPurchases { get; set; }
        #endregion

        #region IStoreHistory implementation

        /// <summary>
        /// Product ids of completed purchases that have no finished entry. A product completed
        /// twice and finished once appears once here, since each finish is matched to one completed
        /// instance.
        /// </summary>
        public List<string> UnfinishedPurchases {
            get {
                var result = new List<PurchaseInfo>();
                result.AddRange(CompletedPurchases);
                // Contains uses reference equality, which works because StoreFinishedPurchase adds
                // the very instance it found in CompletedPurchases.
                result.RemoveAll(p => FinishedPurchases.Contains(p));
                var convert = result.ConvertAll(p => p.ProductId);
                BFDebug.AssertNotNull(convert);
                return convert;
            }
        }

        public void StoreStartedPurchase(string productId, string developerPayload, DateTime date) {
            // Rejects start dates later than the local clock, and empty ids or payloads, before
            // anything is recorded.
            if(date > DateTime.Now || string.IsNullOrEmpty(productId) || string.IsNullOrEmpty(developerPayload)) {
                throw new StoreHistoryException("Wrong purchase information.");
            }

            // A second start with the same id and payload throws, so each payload can open only
            // one purchase.
            var purchase = StartedPurchase(productId, developerPayload);
            if(purchase != null) {
                throw new StoreHistoryException(
                    "Trying to start the same purchase twice. Product id: " + productId +
                    " Developer payload:" + developerPayload);
            }
            //If no existing purchase then - it is a new one - we set it on the list
            purchase = new PurchaseInfo(productId, developerPayload, date);
            StartedPurchases.Add(purchase);
            // The log is written only after the in-memory list is updated; if saving throws, the
            // list already holds the purchase.
            LogPurchaseStarted(productId, developerPayload, date);
        }


        /// <summary>
        /// Throws StoreHistoryException unless a start with this id and payload was recorded. The
        /// started instance itself is what gets added to CompletedPurchases.
        /// </summary>
        public void StoreCompletedPurchase(string productId, string developerPayload) {
            FailIfNoPurchase(productId,
                              developerPayload,
                              startedPurchase => {
                                  CompletedPurchases.Add(startedPurchase);
                                  LogPurchaseCompleted(productId, developerPayload);
                              });
        }


        public void StoreFinishedPurchase(string productId) {
            // Matches by product id only and takes the first completed entry with that id.
            var completed = CompletedPurchases.Find(p => p.ProductId.Equals(productId));
            if(completed == null) {
                throw new StoreHistoryException("No Completed Purchase with product id: " + productId);
            }
            FinishedPurchases.Add(completed);
            LogPurchaseFinished(productId);
        }


        /// <summary>
        /// Deferred and failed-validation purchases are only logged; they change none of the lists.
        /// </summary>
        public void StoreDeferredPurchase(string productId) {
            LogPurchaseDeferred(productId);
        }

        public void StoreFailedToValidatePurchase(string productId, string payload) {
            LogPurchaseFailedValidation(productId, payload);
        }


        /// <summary>
        /// FailIfNoPurchase throws when no matching start exists, so MinValue is never returned;
        /// the callback copies the stored start date into result.
        /// </summary>
        public DateTime StartDateTimeForPurchase(string productId, string developerPayload) {
            DateTime result = DateTime.MinValue;

            FailIfNoPurchase(productId,
                              developerPayload,
                              startedPurchase => {
                                  result = startedPurchase.DateTime;

                              });
            return result;
        }


        /// <summary>
        /// Counts completed entries whose product id matches exactly, finished or not; two
        /// completions of one id give 2.
        /// </summary>
        public uint PurchaseCountForProduct(string productId) {
            return (uint)CompletedPurchases.Count(p => p.ProductId.Equals(productId));
        }

        private PurchaseInfo StartedPurchase(string productId, string payload) {
            // Empty keys give null, which callers read as no matching purchase.
            if(string.IsNullOrEmpty(productId) || string.IsNullOrEmpty(payload)) { return null; }
            return StartedPurchases.Find(p => p.ProductId.Equals(productId) && p.Payload.Equals(payload));
        }

        private void FailIfNoPurchase(string productId, string payload, System.Action<PurchaseInfo> action) {
            var completed = StartedPurchase(productId, payload);
            if(completed == null) {
                throw new StoreHistoryException("No Started Purchase with product id: " + productId + " and payload: " + payload);
            }
            action(completed);
        }
        #endregion


        #region Log Maintenance
        private XmlDocument _LogFile;
        /// <summary>
        /// Loaded once on first use, from the saved file or, when none exists, from an empty
        /// store-history root. Later entries are appended to this cached document.
        /// </summary>
        public XmlDocument LogFile {
            get {
                if(_LogFile == null) {
                    _LogFile = new XmlDocument();
                    // With no resolver, loading does not fetch external resources such as DTDs
                    // referenced by the file.
                    _LogFile.XmlResolver = null;

                    string logContents;
                    if(File.Exists(LogFilePath)) {
                        logContents = File.ReadAllText(LogFilePath);
                    } else {
                        logContents = "<store-history></store-history>";
                    }

                    _LogFile.Load(new StringReader(logContents));
                }
                return _LogFile;
            }

            private set {
                _LogFile = value;
            }
        }

        private void LogPurchaseStarted(string productId, string payload, DateTime date) {
            var element = CreateLogEntry("purchase-started", productId);
            // DateTime.ToString uses the current culture's format, so the saved date text depends
            // on device settings.
            element.SetAttribute("purchase-date", date.ToString());
            element.SetAttribute("payload", payload);
            SaveLogFile();
        }


        private void LogPurchaseCompleted(string productId, string payload) {
            var element = CreateLogEntry("purchase-completed", productId);
            element.SetAttribute("payload", payload);
            SaveLogFile();

        }

        private void LogPurchaseFinished(string productId) {
            CreateLogEntry("purchase-finished", productId);
            SaveLogFile();
        }

        private void LogPurchaseFailedValidation(string productId, string payload) {
            var element = CreateLogEntry("purchase-failed-validation", productId);
            element.SetAttribute("payload", payload);
            SaveLogFile();
        }

        private XmlElement CreateLogEntry(string type, string productId) {
            BFDebug.AssertNotNull(LogFile);
            BFDebug.AssertNotNull(Clock);
            // Each entry is an activity element appended under the root, carrying the type, the
            // clock time of logging and the product id. Callers add extra attributes to the
            // returned element.
            var element = (XmlElement)LogFile.DocumentElement.AppendChild(LogFile.CreateElement("activity"));
            element.SetAttribute("type", type);
            element.SetAttribute("log-date", Clock.Now.ToString());
            element.SetAttribute("product-id", productId);
            return element;
        }


        #endregion

        private void LogPurchaseDeferred(string productId) {
            CreateLogEntry("purchase-deferred", productId);
            SaveLogFile();
        }


        private void SaveLogFile() {
            // Writes the full document over the file each time, so every save includes all earlier
            // entries.
            LogFile.Save(LogFilePath);
        }

    }

}
