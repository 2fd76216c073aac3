/*
 * Runs a command synchronously on the calling thread, and its results stay in the command's own
 * fields.
 */
namespace Captura.Core.Services
{
    /// <summary>Comando executado pelo CommandHandler.</summary>
    public abstract class Command
    {
        public abstract void Execute();
    }

    public class CommandHandler
    {
        public void Run(Command cmd)
        {
            cmd.Execute();
        }
    }
}
