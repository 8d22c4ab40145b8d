// A stand-in for the core gRPC service, which cannot be had here. It is not the real service: it
// keeps its state in memory, reads its orders and images from seed.json, and computes each answer
// from the call it gets. Start it with: dotnet run --project stubs/CoreService
await CoreService.CoreServiceApp.Create(args).RunAsync();
