/*
 * Exception thrown when a purchase history step has bad or unmatched data.
 */
using System;

namespace Evvoto.Framework.Store {
    
    public class StoreHistoryException : Exception {
        
        public StoreHistoryException(string message) : base(message) { 
            
        }
    }
    
}
