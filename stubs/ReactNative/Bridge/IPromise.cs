// Stand-in for react-native-windows: the promise a React method settles once; Promise keeps what it got.
using System;
using System.Threading.Tasks;

namespace ReactNative.Bridge
{
    /// <summary>
    /// The script side's promise, handed to a React method as its last argument.
    /// </summary>
    public interface IPromise
    {
        void Resolve(object value);
        void Reject(string code, string message);
        void Reject(string code, string message, Exception e);
        void Reject(string code, Exception e);
        void Reject(string message);
        void Reject(Exception e);
    }

    /// <summary>
    /// A promise with no script engine behind it: it keeps the first value or error it is settled with.
    /// </summary>
    public class Promise : IPromise
    {
        private readonly TaskCompletionSource<object> completion = new TaskCompletionSource<object>();

        public bool IsSettled => completion.Task.IsCompleted;
        public bool IsResolved { get; private set; }
        public bool IsRejected { get; private set; }
        public object Value { get; private set; }
        public string Code { get; private set; }
        public string Message { get; private set; }
        public Exception Error { get; private set; }

        /// <summary>Completes when the promise is settled, with the resolved value (also for a rejection).</summary>
        public Task<object> Task => completion.Task;

        public void Resolve(object value)
        {
            lock (completion)
            {
                if (IsSettled) return;
                IsResolved = true;
                Value = value;
                completion.SetResult(value);
            }
        }

        public void Reject(string code, string message) => Reject(code, message, null);

        public void Reject(string code, string message, Exception e)
        {
            lock (completion)
            {
                if (IsSettled) return;
                IsRejected = true;
                Code = code;
                Message = message;
                Error = e;
                completion.SetResult(null);
            }
        }

        public void Reject(string code, Exception e) => Reject(code, e?.Message, e);

        public void Reject(string message) => Reject("EUNSPECIFIED", message, null);

        public void Reject(Exception e) => Reject("EUNSPECIFIED", e?.Message, e);

        public override string ToString() =>
            IsResolved ? "resolved: " + Newtonsoft.Json.JsonConvert.SerializeObject(Value)
            : IsRejected ? $"rejected: [{Code}] {Message}" : "pending";
    }
}
