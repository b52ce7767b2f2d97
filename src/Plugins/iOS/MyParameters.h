#import <Foundation/Foundation.h>

NSString *umengAppKey = @"YOUR_UMENG_APP_KEY";
NSString *weixinAppId = @"YOUR_WEIXIN_APP_ID";
NSString *weixinAppSecret = @"YOUR_WEIXIN_APP_SECRET";
NSString *qqAppId = @"YOUR_QQ_APP_ID";
NSString *qqAppSecret = @"YOUR_QQ_APP_SECRET";
NSString *shareTitle = @"分享标题";
NSString *shareUrl = @"http://www.game-site.example";
NSString *adsMogokey = @"YOUR_ADSMOGO_KEY";
