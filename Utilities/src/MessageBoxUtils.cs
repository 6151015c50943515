/*
 * Shows modal message boxes for info, warnings, errors, exceptions, licence and already-running
 * notices, and a set of questions. German or English text is picked each time by
 * LangConst.IsGermanLanguage(). When no title is given, the title falls back to the product name
 * from GetProductName. The error boxes can also log the message through LogUtils.WriteError, but
 * only after the user closes the box. The licence and already-running notices then post
 * WM_SHOWMYWINDOW to the process's main window. The question methods return the MessageBoxResult
 * so the caller can act on the user's choice.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows;

namespace Utilities
{
	public static class MessageBoxUtils
	{
		private static string GetProductName()
		{
			// if System.Windows.Application.ResourceAssembly = null --> use System.Windows.Forms.Application.ProductName
			if (Application.ResourceAssembly != null)
				return Application.ResourceAssembly.GetName().Name;
			return System.Windows.Forms.Application.ProductName;
		}

		public static void ShowNotImplementedMessage()
		{
			// Uses a Windows Forms box, and its text is the framework's default
			// NotImplementedException message.
			System.Windows.Forms.MessageBox.Show(new NotImplementedException().Message, GetProductName(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
		}

		public static void ShowInfoMessage(string sMsg, string sTitle="")
		{
			ShowMessageBox(sMsg, MessageBoxButton.OK, MessageBoxImage.Asterisk, sTitle);
		}

		public static void ShowWarningMessage(string sMsg, string sTitle = "")
		{
			ShowMessageBox(sMsg, MessageBoxButton.OK, MessageBoxImage.Exclamation, sTitle);
		}

		/// <summary>
		/// Logging runs only after the modal box returns, and only when a callback is given.
		/// </summary>
		public static void ShowErrorMessage(string sMsg, CB_Logging cb = null)
		{
			ShowMessageBox(sMsg, MessageBoxButton.OK, MessageBoxImage.Error, "");
			if(cb != null)
				LogUtils.WriteError(cb, sMsg);
		}

		/// <summary>
		/// The title is shown but not logged; only sMsg reaches WriteError.
		/// </summary>
		public static void ShowErrorMessage(string sMsg, string sTitle, CB_Logging cb = null)
		{
			ShowMessageBox(sMsg, MessageBoxButton.OK, MessageBoxImage.Error, sTitle);
			if (cb != null)
				LogUtils.WriteError(cb, sMsg);
		}

		private static void ShowMessageBox(string sMsg, MessageBoxButton mbBtn, MessageBoxImage mbIcon, string sTitle="")
		{
			if (sTitle == "")
				MessageBox.Show(sMsg, GetProductName(), mbBtn, mbIcon);
			else
				MessageBox.Show(sMsg, sTitle, mbBtn, mbIcon);
		}

		/// <summary>
		/// The box text is "Namespace.Type:" followed by a new line and e.Message. The caption is
		/// the declaring assembly's module file name, such as "App.exe".
		/// </summary>
		public static void ShowExceptionMessage(Exception e, MethodBase sender = null)
		{
			MessageBoxButton mbBtn = MessageBoxButton.OK;
			MessageBoxImage mbIcon = MessageBoxImage.Error;

			var ms = sender;
			if (ms == null)
			{
				// get call stack
				StackTrace stackTrace = new StackTrace();

				// get calling method name
				if (stackTrace.FrameCount > 1)
				{
					// Frame 1 of a new StackTrace is the method that called ShowExceptionMessage.
					ms = stackTrace.GetFrame(1).GetMethod();
				}
			}

			MessageBox.Show($"{ms.DeclaringType.FullName}:{Environment.NewLine}{e.Message}", ms.DeclaringType.Assembly.ManifestModule.Name, mbBtn, mbIcon);
		}

		public static void ShowMessageInstanceIsRunning(Process proc = null)
		{
			// Falls back to the current process from AppUtils. The caption stays empty when no
			// process is found.
			Process aProcess = proc ?? AppUtils.GetCurrentProcess();
			string sProcName = "";
			if (aProcess != null)
				sProcName = aProcess.ProcessName;

			MessageBox.Show(@"Another instance is already running.", sProcName, MessageBoxButton.OK, MessageBoxImage.Information);
			if (aProcess != null)
				NativeMethods.PostMessage(aProcess.MainWindowHandle, Win32Utils.WM_SHOWMYWINDOW, IntPtr.Zero, IntPtr.Zero);
		}

		public static void ShowMessageNotLicenced()
		{
			Process aProcess = AppUtils.GetCurrentProcess();
			if (aProcess != null)
			{
				var sProcName = aProcess.ProcessName;
			}
			// Each lookup passes a key together with a German or English text chosen by LangConst.
			LanguageUtils LangUtils = new LanguageUtils(null, null, null);
			string s = LangUtils.GetItem("s_licence_modulenotlicenced",
				LangConst.IsGermanLanguage()
				? @"Die Applikation ist nicht lizenziert." 
				: @"The application is not licensed!");
			// The final text reads "AppName:", a blank line, then the licence message.
			s = LicenceUtils.GetAppName() + @":" + Environment.NewLine + Environment.NewLine + s;
			string sTitle = LangUtils.GetItem("s_caption_licence",
				LangConst.IsGermanLanguage()
				? @"Lizenz"
				: @"License");
			MessageBox.Show(s, sTitle, MessageBoxButton.OK, MessageBoxImage.Warning);
			if (aProcess != null)
				NativeMethods.PostMessage(aProcess.MainWindowHandle, Win32Utils.WM_SHOWMYWINDOW, IntPtr.Zero, IntPtr.Zero);
		}

		public static MessageBoxResult AskForDeleteToolFromToolbox(LanguageUtils languageUtils, string sTool)
		{
			string sMsg = $@"Should the tool '{sTool}' be removed from the toolbox? ";
			string sCaption = @"Delete";
			if (LangConst.IsGermanLanguage())
			{
				sMsg = $@"Soll das Tool '{sTool}' aus der Toolbox entfernt werden?";
				sCaption = @"Löschen";
			}

			// When languageUtils is given, only the caption is replaced, by the
			// "s_standard_delete" lookup; the message keeps its German or English text.
			if(languageUtils != null)
				sCaption = languageUtils.GetItem("s_standard_delete", "");

			return MessageBox.Show(sMsg, sCaption, MessageBoxButton.YesNo, MessageBoxImage.Question);
		}

		/// <summary>
		/// Buttons default to YesNo, but the caller may pass others, and the result is returned
		/// unchanged.
		/// </summary>
		public static MessageBoxResult AskForReload(MessageBoxButton mbBtn = MessageBoxButton.YesNo)
		{
			bool bGerman = LangConst.IsGermanLanguage();
			return MessageBox.Show(bGerman ? "Sollen die Daten neu geladen werden?" : "Reload data?", bGerman ? "Neuladen" : "Reload", mbBtn, MessageBoxImage.Question);
		}

		/// <summary>
		/// Buttons default to YesNoCancel, so the caller must also handle Cancel.
		/// </summary>
		public static MessageBoxResult AskForSaveChanges(MessageBoxButton mbBtn = MessageBoxButton.YesNoCancel)
		{
			bool bGerman = LangConst.IsGermanLanguage();
			return MessageBox.Show(bGerman ? "Sollen die Änderungen gespeichert werden?" : "Save changes?", bGerman ? "Änderungen speichern" : "Save changes", mbBtn, MessageBoxImage.Information);
		}

		public static MessageBoxResult AskForDeleteLink(string sLink)
		{
			bool bGerman = LangConst.IsGermanLanguage();
			// The link text is placed at {0} as a format argument, so braces inside it are shown
			// as they are.
			return MessageBox.Show(string.Format(bGerman ? "Die Verlinkung '{0}' wird gelöscht." : "The linkage '{0}' will be deleted.", sLink),
				bGerman ? "Verlinkung löschen" : "Delete linkage", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);
		}

		public static MessageBoxResult AskForDeleteItem(string sItemInfo)
		{
			bool bGerman = LangConst.IsGermanLanguage();
			return MessageBox.Show(string.Format(bGerman ? "Der Eintrag '{0}' wird gelöscht." : "The item '{0}' will be deleted.", sItemInfo),
				bGerman ? "Eintrag löschen" : "Delete item", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);
		}

		public static MessageBoxResult AskForDeleteSelectedItems()
		{
			bool bGerman = LangConst.IsGermanLanguage();
			// OKCancel here means the caller must check for OK before deleting.
			return MessageBox.Show(bGerman ? "Die ausgewählten Einträge werden gelöscht." : "The seletced items will be deleted.",
				bGerman ? "Einträge löschen" : "Delete items", MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);
		}

		public static void ShowMessage_ItemNotDeleted()
		{
			// A null callback means this message is only shown and never logged. The empty title
			// falls back to the product name.
			ShowErrorMessage(LangConst.IsGermanLanguage() ? "Der Eintrag konnte nicht gelöscht werden." : "The items could not be deleted.", null);
		}

		public static void ShowMessage_ExceptionOnDelete(Exception ex)
		{
			// The exception message follows two line breaks after the localised heading.
			ShowErrorMessage((LangConst.IsGermanLanguage() ? "Fehler beim Löschen:\r\n\r\n" : "Error on deleting:\r\n\r\n") + ex.Message, null);
		}

		public static void ShowMessage_ChangesNotSaved()
		{
			ShowErrorMessage(LangConst.IsGermanLanguage() ? "Änderungen konnten nicht gespeichert werden." : "Changes could not be saved.", null);
		}

		public static void ShowMessage_ChangesSaved(string sTitle)
		{
			// The title is passed through; an empty one shows the product name.
			ShowInfoMessage(LangConst.IsGermanLanguage() ? "Die Änderungen wurden erfolgreich übernommen." : "The changes have been saved successfully.", sTitle);
		}
	}
}
