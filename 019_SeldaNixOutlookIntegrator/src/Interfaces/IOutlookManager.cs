/*
 * Contract for detecting Outlook and its add-in, and for fetching a meeting collection
 * asynchronously using the fetch options and a cancellation token.
 */
using SeldaNix.OutlookIntegrator.DTOs;
using System.Threading;
using System.Threading.Tasks;

namespace SeldaNix.OutlookIntegrator.Interfaces {
    public interface IOutlookManager {
        bool IsOutlookInstalled { get; }

        bool IsOutlookAddinInstalled { get; }

        Task<OutlookMeetingDetailsCollection> FetchMeetingListAsync (FetchMeetingListParams parameters, CancellationToken ct);
    }
}
