/*
 * Holds the data for one comment window: a title, a pin name, and two lists of comment titles and
 * comment texts that are matched by position. Disposal only sets a flag and releases nothing.
 */
using System;
using System.Collections.Generic;

namespace DalroVik.fol_preview
{
    public class CommentViewModel : IDisposable
    {
        public List<String> lineComment = new List<String>();
        public List<String> commentTitle = new List<String>();

        public String Title { get; set; }
        public String PinName { get; set; }

        #region Dispose methods

        private bool disposed = false;

        ~CommentViewModel()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs its body once; later calls return early because of the flag.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            disposed = true;
        }

        #endregion
    }
}
