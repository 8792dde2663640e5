// Stand-in for the licensing client library: its result codes and exceptions.
using System;

namespace DrariVan.Lic
{
    /// <summary>A result of the licensing service or library: the class that raised it and its codes.</summary>
    public class AccuResult
    {
        public AccuResult(string className, int code, int extraCode)
        {
            ClassName = className;
            Code = code;
            ExtraCode = extraCode;
        }

        public string ClassName { get; private set; }
        public int Code { get; private set; }
        public int ExtraCode { get; private set; }
    }

    /// <summary>A refusal with a result code: 7 = grace licence installed instead, -256 = file already added.</summary>
    public class AccuResException : Exception
    {
        public AccuResException(int code) : this(new AccuResult("", code, 0))
        {
        }

        public AccuResException(AccuResult result) : this(result, null)
        {
        }

        internal AccuResException(AccuResult result, Exception innerException) : base(Describe(result), innerException)
        {
            Result = result;
        }

        public AccuResult Result { get; private set; }

        public int Code
        {
            get { return Result.Code; }
        }

        private static string Describe(AccuResult result)
        {
            switch (result.Code)
            {
                case 7:
                    return "No more computers can be activated with this license; a grace period license was installed.";
                case -256:
                    return "This License Configuration File has already been added.";
            }
            return string.Format("The licensing request was refused ({0} code {1}, {2}).", result.ClassName, result.Code, result.ExtraCode);
        }
    }

    /// <summary>A failure on this computer, with a message for the user.</summary>
    public class AccuClientException : Exception
    {
        public AccuClientException(string message) : base(message)
        {
        }

        public AccuClientException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public static class ClientMsg
    {
        public static string Format(string format, params object[] args)
        {
            return string.Format(format, args);
        }
    }
}
