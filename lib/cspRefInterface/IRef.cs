// cspRefInterface: interfaces through which lanviNix reaches the program and its modules (resolved from the DI container).
using System;
using System.Threading.Tasks;

namespace cspRefInterface
{
    /// <summary>The modules lanviNix calls back into.</summary>
    public interface IRef
    {
        IChsMain ChsMain { get; }
        ICspEMRWardRecord CspEMRWardRecord { get; }
        ICspLogs CspLogs { get; }
        ICspSeek CspSeek { get; }
    }

    /// <summary>The main program.</summary>
    public interface IChsMain
    {
        void CreateAllTables();
    }

    /// <summary>The ward record module.</summary>
    public interface ICspEMRWardRecord
    {
        /// <summary>Prints the prescription barcodes; mUsrR is the signed-in user record.</summary>
        void MixPrint(object mUsrR, string chart, string weibgu, string pgName, bool hanbang, int gubun);
    }

    /// <summary>The log module.</summary>
    public interface ICspLogs
    {
        Task LoggingErrorAsync(Exception ex);
    }

    /// <summary>The patient search module.</summary>
    public interface ICspSeek
    {
        void PopUpWjBunryu(string chart, string ymd);
    }
}
