/*
 * Carries the newer version the update feed offers.
 */
namespace Soltatix.ApiProtocol.Updates;

public record CheckForUpdateResponse(string NewVersion);
