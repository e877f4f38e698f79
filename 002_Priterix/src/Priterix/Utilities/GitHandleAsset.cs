/*
 * Finds a git executable through a one-line settings file and runs git commands with a hidden
 * window, returning their whole standard output. TryGetGitExe reads and checks the path,
 * RunGitCommand depends on it and returns null when it fails, and the asset also holds a
 * serialized commit hash string that GetCurrentCommitHash returns as is.
 */
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Priterix.Utilities
{
    public class GitHandleAsset : ScriptableObject
    {
        [SerializeField] private string current_commit_hash_;
        #region Editor:
        /// <summary>
        /// This is a relative path, so File.Exists and StreamReader resolve it against the
        /// process's current working directory.
        /// </summary>
        public static string sGitSettingsPath = "GitSettings.txt";
        #endregion

        /// <summary>
        /// Only the first line of the settings file is read, trimmed of surrounding whitespace, and
        /// it is accepted only if a file exists at that path. Each failure (no settings file, empty
        /// or missing first line, no file at the given path) logs its own error with the shared
        /// help text and yields false with a null path.
        /// </summary>
        public static bool TryGetGitExe(out string git_exe)
        {
            string help = $"'{sGitSettingsPath}' file should contain the installed git.exe path.";

            if (File.Exists(sGitSettingsPath))
            {
                using (var fileStream = new StreamReader(sGitSettingsPath))
                {
                    string line = fileStream.ReadLine();
                    line = line?.Trim();

                    if (!string.IsNullOrEmpty(line))
                    {
                        if (File.Exists(line))
                        {
                            git_exe = line;
                            return true;
                        }

                        Debug.LogError(
                            $@"{sGitSettingsPath} specified git.exe path is invalid(file not exist)! {
                                help
                            }");
                    }
                    else
                    {
                        Debug.LogError(
                            $@"{sGitSettingsPath} is empty! {
                                help
                            }");
                    }
                }
            }
            else
            {
                Debug.LogError(
                    $@"{sGitSettingsPath} not found! {
                        help
                    }");
            }

            git_exe = null;
            return false;
        }

        /// <summary>
        /// The command string is passed to git as its raw argument line; the result is null when no
        /// git path could be resolved.
        /// </summary>
        public static StreamReader RunGitCommand(string command)
        {
            if (TryGetGitExe(out string git))
            {
                using (var p = Process.Start(new ProcessStartInfo(git, command)
                {
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    RedirectStandardOutput = true,
                    UseShellExecute = false
                }))
                {
                    var encoding = p.StandardOutput.CurrentEncoding;
                    // Standard output is read to the end before WaitForExit, because waiting first
                    // could block for good once a large output fills the pipe buffer.
                    string output = p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                    // The text is copied into a memory stream with the same encoding because the
                    // process and its output reader are disposed when the using block ends, so the
                    // returned reader stays usable after that.
                    return new StreamReader(new MemoryStream(encoding.GetBytes(output)), encoding);
                }
            }

            return null;
        }

        public string GetCurrentCommitHash()
        {
            return current_commit_hash_;
        }

        #region Editor
        void OnEnable() => RegisterOnPlayStateChange();
        void OnDisable() => RegisterOnPlayStateChange();

        private void RegisterOnPlayStateChange()
        {
        }

        private void PlayStateChangedCallback()
        {
            UpdateCommitHash();
        }

        public void UpdateCommitHash()
        {
        }
        #endregion
    }
}
