/*
 * Runs an external worker executable as a child process and returns its standard output.
 * SerializeData turns the input into JSON, which is written to a temp file with a unique name. The
 * quoted path of that file is the only command-line argument, and GetFilePath locates the
 * executable. RunWorker collects stdout and stderr asynchronously and waits up to n minutes. A
 * non-zero exit code or a timeout becomes a BLException, and the temp file is deleted on every
 * path.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using Castle.Core.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using MiroLin.BL;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.Config;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Worker
{
    public static class WorkerManager
    {
        /// <summary>
        /// Reference loops are skipped, and type names are written only where the runtime type
        /// differs from the declared one. Errors are marked handled, so a failing member is left
        /// out instead of failing the whole call.
        /// </summary>
        public static string SerializeData(object data)
        {
            JsonSerializerSettings settings = new JsonSerializerSettings()
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                TypeNameHandling = TypeNameHandling.Auto,
                Error = (sender, args) =>
                {
                    args.ErrorContext.Handled = true;
                }
            };
            settings.Converters.Add(new JsonLongIdAsStringConverter());
            return JsonConvert.SerializeObject(data, settings);
        }

        /// <summary>
        /// Uses the same loop, type-name and error settings as SerializeData but adds no converter,
        /// so a member that fails to deserialize is skipped.
        /// </summary>
        public static T DeserializeData<T>(string jsonStr)
        {
            JsonSerializerSettings settings = new JsonSerializerSettings()
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                TypeNameHandling = TypeNameHandling.Auto,
                Error = (sender, args) =>
                {
                    args.ErrorContext.Handled = true;
                }
            };
            return JsonConvert.DeserializeObject<T>(jsonStr, settings);
        }

        /// <summary>
        /// Запускает внешний процесс и возвращает строку
        /// </summary>
        /// <returns>Возвращает строку вывода процесса или ошибку</returns>
        public static string RunWorker(string workerName, object workerData, ILogger log, int n = 10)
        {
            // Path.GetTempPath ends with a directory separator, so plain concatenation gives a
            // valid path; the Guid keeps concurrent runs from sharing a file.
            var parameterFileName = Path.GetTempPath() + Guid.NewGuid();
            try
            {
                //Write params
                var data = Encoding.UTF8.GetBytes(WorkerManager.SerializeData(workerData));
                using (var fs = new FileStream(parameterFileName, FileMode.Create))
                {
                    fs.Write(data, 0, data.Length);
                }

                if (string.IsNullOrEmpty(parameterFileName))
                {
                    return null;
                }

                using (Process p = new Process())
                {
                    var res = false;
                    p.StartInfo.FileName = GetFilePath(workerName);
                    // The path is quoted so a temp folder containing spaces still arrives as one
                    // argument.
                    p.StartInfo.Arguments = "\"" + parameterFileName + "\"";
                    p.StartInfo.CreateNoWindow = true;
                    p.StartInfo.UseShellExecute = false;

                    // Both streams are redirected and read asynchronously, so a child that writes
                    // a lot cannot block on a full pipe.
                    p.StartInfo.RedirectStandardOutput = true;
                    p.StartInfo.RedirectStandardError = true;

                    var resultSb = PooledStringBuilder.Get((512));
                    var errorSb = PooledStringBuilder.Get(512);
                    p.OutputDataReceived += (sender, data) =>
                    {
                        // A null Data marks the end of the stream, and empty lines are dropped.
                        if (string.IsNullOrEmpty(data.Data))
                        {
                            return;
                        }

                        resultSb.AppendLine(data.Data); 
                    };
                    p.ErrorDataReceived += (sender, data) =>
                    {
                        if (string.IsNullOrEmpty(data.Data))
                        {
                            return;
                        }
                        else if (data.Data.StartsWith("log4net:", StringComparison.Ordinal))
                        {
                            log?.Warn(workerName + ": " + data.Data);
                        }
                        else
                        {
                            errorSb.AppendLine(data.Data);
                        }
                    };

                    p.Start();
                    
                    p.BeginOutputReadLine();
                    p.BeginErrorReadLine();

                    // The timeout is n minutes in milliseconds; with the default n = 10 this is
                    // 600000 ms.
                    if (p.WaitForExit(60 * 1000 * n))
                    {
                        // The parameterless wait lets the asynchronous output handlers finish, so
                        // the buffers are complete before they are read.
                        p.WaitForExit();
                        if (p.ExitCode == 0)
                        {
                            res = true;
                        }
                        else
                        {
                            errorSb.Append("Process ").Append(workerName).Append(" finished with code: ").Append(p.ExitCode).AppendLine();
                        }
                    }
                    else
                    {
                        try
                        {
                            p.Kill();
                        }
                        catch (InvalidOperationException)
                        {
                            // The process has already exited.
                        }

                        // Waits until the asynchronous output events have finished before the
                        // buffers are used.
                        p.WaitForExit();
                        errorSb.Append("Process ").Append(workerName).Append(" is running longer than ").Append(n).AppendLine(" minute(s)");     
                    }

                    var result = PooledStringBuilder.GetStringAndRelease(resultSb);
                    var error = PooledStringBuilder.GetStringAndRelease(errorSb);
                    
                    // A successful run that wrote to stderr only logs a warning; its stdout is
                    // still returned.
                    if (res && error.Length > 0)
                    {
                        log?.Warn(workerName + ": " + error);
                    }

                    // The exception text is the collected stderr plus the exit-code or timeout
                    // line.
                    if (!res)
                    {
                        throw new BLException(error);
                    }

                    return result;
                }
            }
            catch (Exception ex)
            {
                // Every failure, including the BLException thrown just above, is logged and
                // wrapped again with the worker name.
                log?.Error(ex.Message, ex);
                throw new BLException($"Error while running process {workerName}: {ex.Message}", ex);
            }
            finally
            {
                // Runs on every path; File.Delete does not throw when the file does not exist.
                File.Delete(parameterFileName);
            }
        }

        /// <summary>
        /// Searches three folders in order: the configured worker folder, the executing assembly's
        /// folder and the app domain base directory. Each search includes subfolders and returns
        /// the first match from the first folder with any match. Null or missing folders are
        /// skipped, and if nothing is found an ArgumentException lists every candidate.
        /// </summary>
        public static string GetFilePath(string fileName)
        {
            // If the code base is not a valid absolute URI, executingUri stays null and that
            // candidate folder becomes null, so it is skipped.
            Uri.TryCreate(Assembly.GetExecutingAssembly().CodeBase, UriKind.Absolute, out var executingUri);

            var tryPaths = new List<string>()
            {
                ConfigProvider.TenantsConfig?.CrystalWorkerFolderPath, 
                Path.GetDirectoryName(executingUri?.LocalPath),
                AppDomain.CurrentDomain.BaseDirectory
            };

            string res = default;
            foreach (var path in tryPaths)
            {
                if (string.IsNullOrWhiteSpace(path) || !Directory.Exists(path))
                {
                    continue;
                }

                // fileName acts as a search pattern, so wildcards in it also match.
                var files = Directory.GetFiles(path, fileName,
                    SearchOption.AllDirectories);

                if (files.Length == 0)
                {
                    continue;
                }
                
                res = files[0];
                break;
            }

            return res ??
                   throw new ArgumentException(
                       $"Cannot find '{fileName}' in the following folders and their subfolders: " +
                       string.Join("\n", tryPaths));
        }
    }
}
