/*
 * Keeps an observable list of CheckIn entities in step with a ClientDataEntities context.
 * Insertions are passed to the context's AddToCheckIns. Removals and ClearAllItems delete the
 * entities from the context before the list changes.
 */
using System.Collections.Generic;
using System.Data.Objects.DataClasses;
using System.Collections.ObjectModel;

namespace EF_DAL
{
    public class CheckInCollection : ObservableCollection<CheckIn>
    {

        public ClientDataEntities _context;
        public ClientDataEntities Context
        {
            get
            {
                return _context;
            }
        }

        public CheckInCollection(IEnumerable<CheckIn> CheckIns, ClientDataEntities context)
            : base(CheckIns)
        {
            // Set only after the base constructor has copied CheckIns, so those initial items are
            // not passed to the context again.
            _context = context;
        }

        protected override void InsertItem(int index, CheckIn item)
        {
            Context.AddToCheckIns(item);
            base.InsertItem(index, item);
        }
        protected override void RemoveItem(int index)
        {
            Context.DeleteObject(this[index]);
            base.RemoveItem(index);
        }
        public void ClearAllItems()
        {
            for (int i = this.Count -1; i >=0; i-- )
            {
                Context.DeleteObject(this[i]);
            }
            base.ClearItems();
        }

    }
}
