// Stand-in for the host platform (not part of the scheduling module): how bound grids reach a module's collection.
using System.Collections;

namespace Welririx.Core.Business
{
	/// <summary>
	/// A collection a grid binds to. The platform's grid add, save and delete reach the module's objects through it.
	/// </summary>
	public interface IBindableCollection : IEnumerable
	{
		/// <summary>A new item for a row the user adds; not stored yet.</summary>
		object NewItem();

		/// <summary>Stores the item and adds it to the collection.</summary>
		Result Insert(object item);

		/// <summary>Writes the item's changed fields to the store.</summary>
		Result Update(object item);

		/// <summary>Removes the item from the store and the collection.</summary>
		Result Delete(object item);
	}
}
