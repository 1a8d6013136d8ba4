// Stand-in for Firebase's push messaging: the namespace only; nothing in it is called.
namespace Firebase.Messaging
{
}
