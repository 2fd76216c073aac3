/*
 * Backs up, restores and relocates the SLCaptura.mdb database file through Windows file dialogs.
 * GerCopia copies the live database to a chosen .bkp file. RestCopia either copies a chosen .bkp
 * straight into place at startup, or saves the current database as .old and passes the restore to
 * CapturaApp.CriaConfiguracaoRestaurar. LocalDb either moves a chosen database into the configured
 * folder or points the configured path at its folder. Each method catches any exception and shows
 * its message in a box instead of throwing.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Captura.Core;

namespace Captura
{
	public class Seguranca
	{
		/// <summary>
		/// Written only by RestCopia when bInicio is false: set to false once a valid file is
		/// picked, then true after the user confirms. A cancelled dialog leaves it unchanged.
		/// </summary>
		public  bool Reiniciar;  
		private OpenFileDialog OpenFileDialog1 = new OpenFileDialog();
        private SaveFileDialog SaveFileDialog1 = new SaveFileDialog();

		public Seguranca() { }

		public void GerCopia()
		{
			try
			{
				SaveFileDialog1.Title = "SeldeTia - Gerar Cópia de Segurança (BackUp)";
				SaveFileDialog1.Filter = "Arquivo (*.bkp)|SLCaptura.bkp";
				SaveFileDialog1.FileName = Configuracoes.PegaCaminhoDB() + "SLCaptura.bkp";
				if(SaveFileDialog1.ShowDialog() == DialogResult.OK)
				{
					// Checks the last four characters of the chosen name, which must be exactly
					// ".bkp" in lower case.
					if(SaveFileDialog1.FileName.Substring(SaveFileDialog1.FileName.Length-4) != ".bkp")
					{
						MessageBox.Show("Só é permitido selecionar arquivos com extensão \".bkp\"!","Erro");
						return;
					}
					File.Copy(Configuracoes.PegaCaminhoDB() + "SLCaptura.mdb", SaveFileDialog1.FileName, true);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message,"Erro");
			}
		}

		public void RestCopia(bool bInicio)		
		{
			try
			{
				OpenFileDialog1.Title = "SeldeTia - Restaurar Cópia de Segurança (BackUp)";
				OpenFileDialog1.Filter = "Arquivos BKP (*.bkp)|*.bkp";
				OpenFileDialog1.CheckFileExists = true;
				OpenFileDialog1.CheckPathExists = true;
				if(OpenFileDialog1.ShowDialog() == DialogResult.OK)
				{
					if(OpenFileDialog1.FileName.Substring(OpenFileDialog1.FileName.Length-4) != ".bkp")
					{
						MessageBox.Show("Só é permitido selecionar arquivos com extensão \".bkp\"!","Alerta de Integridade");
						return;
					}
					// At startup the backup is copied without the overwrite flag, so an existing
					// SLCaptura.mdb makes File.Copy throw and the error is shown.
					if(!bInicio) 
					{
						Reiniciar = false;        
						if (MessageBox.Show("Você está prestes a restaurar a cópia de backup do seu arquivo de banco de dados. A extensão do arquivo atual será mudado para \".old\" para que possa ser restaurado posteriormente, caso seja necessário. O nome do arquivo \"" + OpenFileDialog1.FileName + "\" será alterado para \"SLCaptura.mdb\", substituindo o arquivo de banco de dados atual. " + Convert.ToChar(13) + "Deseja Continuar?", "Restaurar Backup", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes )
						{
							// Overwrites any earlier .old copy before the restore is handed on, so
							// the current data stays recoverable.
							File.Copy(Configuracoes.PegaCaminhoDB() + "SLCaptura.mdb", Configuracoes.PegaCaminhoDB() + "SLCaptura.old", true);
							CapturaApp.CriaConfiguracaoRestaurar(OpenFileDialog1.FileName, Configuracoes.PegaCaminhoDB() + "SLCaptura.mdb");
							Reiniciar = true;
						}
					}
					else File.Copy(OpenFileDialog1.FileName, Configuracoes.PegaCaminhoDB() + "SLCaptura.mdb");
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message,"Erro");
			}
		}

		public void LocalDb()
		{
			try
			{
				OpenFileDialog1.Title = "SeldeTia - Gerar Cópia de Segurança (BackUp)";
				OpenFileDialog1.Filter = "Arquivo SLCaptura.mdb (*.mdb)|SLCaptura.mdb";
				OpenFileDialog1.FileName = Configuracoes.PegaCaminhoDB() + "SLCaptura.mdb";
				OpenFileDialog1.CheckFileExists = true;
				OpenFileDialog1.CheckPathExists = true;
				if(OpenFileDialog1.ShowDialog() == DialogResult.OK)
				{
					// EndsWith here is case-sensitive, so "slcaptura.mdb" is rejected.
					if(!OpenFileDialog1.FileName.EndsWith("SLCaptura.mdb"))
					{
						MessageBox.Show("Só é permitido selecionar o arquivo \"SLCaptura.mdb\"!","Alerta de Integridade");
						return;
					}
					// For any type other than "C", the last 14 characters are cut off: one
					// separator plus the 13 of "SLCaptura.mdb". For example,
					// "D:\Dados\SLCaptura.mdb" becomes "D:\Dados".
					if(CapturaApp.PegaTipoInstalacao() == "C")
					{
						File.Copy(OpenFileDialog1.FileName,Configuracoes.PegaCaminhoDB() + "SLCaptura.mdb");
						File.Delete(OpenFileDialog1.FileName);
					}
					else CapturaApp.SetaCaminhoDB(OpenFileDialog1.FileName.Substring(0,OpenFileDialog1.FileName.Length-14));
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message,"Erro");
			}
		}

	}
}
