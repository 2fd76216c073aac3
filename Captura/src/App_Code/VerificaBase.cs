using System;

namespace Captura.App_Code
{
	internal class VerificaBase
	{
		/// <summary>
		/// Always returns true; the catch branch is never reached.
		/// </summary>
		public bool Execute()
		{
			try
			{
				return true;
			}	
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
				return false;
			}
		}
	}
}
