/*
 * Keeps forms in a Visual Basic Collection keyed by form name, at most one per name, and lets
 * callers find, fetch or remove them.
 */
using System;
using System.Windows.Forms;
namespace Captura {
public class frmCollection
{
	public FormsCollectionClass Forms = new FormsCollectionClass();
	public frmCollection()
	{
	}
}

public class FormsCollectionClass : System.Collections.IEnumerable {
	/// <summary>
	/// A form whose name is already present is ignored; since Collection keys ignore case, a name
	/// differing only in case throws and is shown in a message box.
	/// </summary>
	public void Add(Form f)
	{
		try {
			foreach (Form frm in Collection) {
				if (frm.Name == f.Name){
                    return;
                }
			}
            Collection.Add(f, f.Name, null, null);
		}
		catch (Exception ex) {
			MessageBox.Show(ex.Message, "frmCollection");
		}
	}
	public void Remove(Form f)
	{
		// Collection indexes start at 1; removal matches the same instance, not the name.
		for (int i = 1; i <= Collection.Count; i++) {
			if (f == Collection[i] ){
				Collection.Remove(i);
                return;
			}
		}
	}
	/// <summary>
	/// Index is 1-based; an invalid one shows a message and returns null.
	/// </summary>
	public Form Item(int index)
	{
		try {
			return (Form)Collection[index];
		}
		catch (System.Exception ex) {
			MessageBox.Show(ex.Message, "Recuperando Formulario");
			return null;
		}
	}
	private Microsoft.VisualBasic.Collection Collection = new Microsoft.VisualBasic.Collection();
	public System.Collections.IEnumerator GetEnumerator()
	{
		return Collection.GetEnumerator();
	}
	/// <summary>
	/// Name matching ignores case here and in Get.
	/// </summary>
	public bool FindItem(string name)
	{
		foreach (Form frm in Collection) {
			if (frm.Name.ToLower() == name.ToLower() ){
				return true;
			}
		}
		return false;
	}
	public Form Get(string name)
	{
		foreach (Form frm in Collection) {
			if (frm.Name.ToUpper() == name.ToUpper()){
				return frm;
			}
		}
		return null;
	}
}
}
