// Stand-in for the host's API (Autodesk.Revit.DB): transactions keep their status, and their document
// is modifiable while one is started; they do not undo changes.
using System;

namespace Autodesk.Revit.DB
{
    public enum TransactionStatus { Uninitialized, Started, RolledBack, Committed, Pending, Error, Proceed }

    public class Transaction : IDisposable
    {
        private TransactionStatus _status = TransactionStatus.Uninitialized;
        private readonly Document _document;

        /// <summary>
        /// The name is ignored, so Start with no name succeeds here.
        /// </summary>
        public Transaction(Document document, string name = null)
        {
            _document = document;
        }

        public TransactionStatus Start() => Start(null);

        public TransactionStatus Start(string name)
        {
            // Only this transaction's own state is checked; Revit also refuses to start a
            // transaction while another one is open in the document.
            if (_status == TransactionStatus.Started)
                throw new InvalidOperationException("The transaction has already been started.");
            _document.IsModifiable = true;
            return _status = TransactionStatus.Started;
        }

        public TransactionStatus Commit() => End(TransactionStatus.Committed);

        public TransactionStatus RollBack() => End(TransactionStatus.RolledBack);

        public TransactionStatus GetStatus() => _status;

        private TransactionStatus End(TransactionStatus status)
        {
            if (_status != TransactionStatus.Started)
                throw new InvalidOperationException("The transaction has not been started.");
            _document.IsModifiable = false;
            return _status = status;
        }

        public void Dispose()
        {
            if (_status == TransactionStatus.Started)
                RollBack();
        }
    }

    public class SubTransaction
    {
        private TransactionStatus _status = TransactionStatus.Uninitialized;

        public SubTransaction(Document document) { }

        /// <summary>
        /// None of these check any state here, whereas Revit throws when no transaction is open or
        /// when committing or rolling back a subtransaction that was not started.
        /// </summary>
        public TransactionStatus Start() => _status = TransactionStatus.Started;
        public TransactionStatus Commit() => _status = TransactionStatus.Committed;
        public TransactionStatus RollBack() => _status = TransactionStatus.RolledBack;
        public TransactionStatus GetStatus() => _status;
    }
}
