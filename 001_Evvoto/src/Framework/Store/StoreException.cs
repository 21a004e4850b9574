/*
 * Exception the biller throws when called uninitialized or with bad arguments.
 */
using System;

namespace Evvoto.Framework.Store {

    public class StoreException : Exception {

        public StoreException(string message) : base(message) {

        }
    }

}
